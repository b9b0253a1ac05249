/*
 * Tracks which category channel is on and how long its current clip has played. Update adds frame
 * time, and ChangeChannel resets that time and picks a random clip index from the category's list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;

public class TVManager : MonoBehaviour
{
    public VideoPlayer videoPlayer { get; set; }

    private TweetCategory m_CurrentCategory = TweetCategory.None;
    private Dictionary<TweetCategory, List<string>> m_Videos;

    private float m_SecondsSinceClipStart = 0f;
    private int m_CurrentClipIndex = 0;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        m_SecondsSinceClipStart += Time.deltaTime;
    }

    public void ChangeChannel(TweetCategory Category)
    {
        m_CurrentCategory = Category;
        m_SecondsSinceClipStart = 0f;
        // Category must be one of the four keys filled in the constructor; any other value, such
        // as None, makes the dictionary indexer throw.
        m_CurrentClipIndex = Random.Range(0, m_Videos[Category].Count);
    }

    public int GetClipTime() 
    {
        // Mathf.Round rounds halves to even, so 2.5 seconds reports 2 and 3.5 reports 4.
        return (int)Mathf.Round(m_SecondsSinceClipStart);
    }

    public TweetCategory GetCurrentCategory() {
        return m_CurrentCategory;
    }

    public TVManager()
    {
        m_Videos = new Dictionary<TweetCategory, List<string>>
        {
            {TweetCategory.Random, new List<string>
                {
                    ""
                }
            },
            {TweetCategory.Global, new List<string>
                {
                    ""
                }
            },
            {TweetCategory.Social, new List<string>
                {
                    ""
                }
            },
            {TweetCategory.Celebrities, new List<string>
                {
                    ""
                }
            }
        };
    }
}
