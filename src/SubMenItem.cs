/*
 * Serializable so the Inspector can edit each menu entry's sub-labels.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SubMenItem
{
    public List<string> SubListTextList = new List<string>();
}
