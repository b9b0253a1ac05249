/*
 * Tweet categories with explicit integer values, where zero means None.
 */
using UnityEngine;

public enum TweetCategory
{
    None = 0,
    Social = 1,
    Celebrities = 2,
    Global = 3,
    Spor = 4,
    Random = 5
}
