/*
 * Types out one generated post character by character, then shows its like and retweet counts.
 * After five seconds it adds those counts to running totals and hides itself. OnEnable prepares a
 * new post from the category and sign that the caller set, Update drives the typing, holding and
 * sending, and OnDisable clears the text and brings the feed view back. Activating the GameObject
 * again starts the cycle over.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RpitSender : MonoBehaviour
{
    
    public TweetCategory SelectedCategory { get; set; }

    public GameObject FeedView;
    public GameObject ContentArea;
    public GameObject LikeCounter;
    public GameObject RTCounter;
    public GameObject TotalLikeCounter;
    public GameObject TotalRTCounter;
    public GameObject FollowerCounter;

    private TextMeshProUGUI m_TotalLikeTextBox;
    private TextMeshProUGUI m_TotalRTTextBox;
    private TextMeshProUGUI m_TotalFollowTextBox;

    /// <summary>
    /// These are the starting totals. Start writes them to the counters, and every sent post grows
    /// them.
    /// </summary>
    private int TotalLikeNum = 117;
    private int TotalRTNum = 12;
    private int TotalFollowNum = 89;

    /// <summary>
    /// Seconds a fully typed post stays on screen before its counts are added; OnEnable resets it
    /// to 5.
    /// </summary>
    private float m_SendTime = 5f;
    private float m_Timeout = 0f;
    /// <summary>
    /// Length of the prefix to show next. It starts at 1, so the first character appears on the
    /// first typing step.
    /// </summary>
    private int m_CurrentIndex = 1;
    private Tweet m_Tweet;
    private TextMeshProUGUI m_TextBox;
    private TextMeshProUGUI m_LikeTextBox;
    private TextMeshProUGUI m_RTTextBox;

    public bool IsPositive = false;

    // Start is called before the first frame update
    void Start()
    {
        m_TextBox = ContentArea.GetComponent<TextMeshProUGUI>();
        m_TextBox.text = string.Empty;

        m_LikeTextBox = LikeCounter.GetComponent<TextMeshProUGUI>();
        m_LikeTextBox.text = string.Empty;

        m_RTTextBox = RTCounter.GetComponent<TextMeshProUGUI>();
        m_RTTextBox.text = string.Empty;

        m_TotalFollowTextBox = FollowerCounter.GetComponent<TextMeshProUGUI>();
        m_TotalFollowTextBox.text = TotalFollowNum.ToString();

        m_TotalLikeTextBox = TotalLikeCounter.GetComponent<TextMeshProUGUI>();
        m_TotalLikeTextBox.text = TotalLikeNum.ToString();

        m_TotalRTTextBox= TotalRTCounter.GetComponent<TextMeshProUGUI>();
        m_TotalRTTextBox.text = TotalRTNum.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        if (m_SendTime <= 0f)
        {
            // The multipliers match the per-post counts shown once typing ends, so 30 likes add
            // 5610 to the total.
            TotalLikeNum += m_Tweet.LikeCount * 187;
            TotalRTNum += m_Tweet.RetweetCount * 55;
            // Integer division: 3 likes and 4 retweets add 3 followers.
            TotalFollowNum += (m_Tweet.LikeCount + m_Tweet.RetweetCount) / 2;

            m_TotalFollowTextBox = FollowerCounter.GetComponent<TextMeshProUGUI>();
            m_TotalFollowTextBox.text = TotalFollowNum.ToString();

            m_TotalLikeTextBox = TotalLikeCounter.GetComponent<TextMeshProUGUI>();
            m_TotalLikeTextBox.text = TotalLikeNum.ToString();

            m_TotalRTTextBox = TotalRTCounter.GetComponent<TextMeshProUGUI>();
            m_TotalRTTextBox.text = TotalRTNum.ToString();

            m_TextBox.text = string.Empty;
            m_LikeTextBox.text = string.Empty;
            m_RTTextBox.text = string.Empty;


            // Deactivating triggers OnDisable, which clears the text and reactivates FeedView.
            gameObject.SetActive(false);
        }
        else if (m_Timeout <= 0f && m_CurrentIndex <= m_Tweet.Content.Length)
        {
            m_TextBox.text = m_Tweet.Content.Substring(0, m_CurrentIndex++);

            // A '_' at the advanced index marks a two-character token. Both characters are
            // appended in one step, and the index jumps three places, past the marker and the
            // token.
            if (m_CurrentIndex < m_Tweet.Content.Length && m_Tweet.Content[m_CurrentIndex] == '_')
            {
                var token = m_Tweet.Content.Substring(m_CurrentIndex + 1, 2);
                m_CurrentIndex += 3;
                m_TextBox.text += token;

                // Drops the marker from the content, so text after a marked token is typed on.
                m_Tweet.Content = m_Tweet.Content.Remove(m_Tweet.Content.IndexOf('_'), 1);
            }

            // One character, or one token, is typed every 0.05 seconds of frame time.
            m_Timeout = 0.05f;
        }

        // Runs every frame while the post stays on screen, once its last character is shown.
        if (m_CurrentIndex > m_Tweet.Content.Length) 
        {
            m_LikeTextBox.text = (m_Tweet.LikeCount*187).ToString();
            m_RTTextBox.text = (m_Tweet.RetweetCount*55).ToString();

            m_SendTime -= Time.deltaTime;

            return;
        }

        m_Timeout -= Time.deltaTime;
    }

    /// <summary>
    /// On the first activation OnEnable runs before Start, so the text boxes can still be null; the
    /// checks guard against that.
    /// </summary>
    private void OnEnable()
    {
        if (m_TextBox != null)
            m_TextBox.text = string.Empty;

        if (m_LikeTextBox != null)
            m_LikeTextBox.text = string.Empty;

        if (m_RTTextBox != null)
            m_RTTextBox.text = string.Empty;

        m_CurrentIndex = 1;
        m_SendTime = 5f;
        m_Timeout = 0.05f;

        // SelectedCategory and IsPositive are read here, so they must be set before the GameObject
        // is activated.
        var topic = TweetRepository.Instance.GetTweetTopic(SelectedCategory);

        int point = 0;

        // A positive post gets a point from 0 to 50 and a negative one from -50 to -1, because the
        // int Random.Range excludes its upper bound.
        if (IsPositive)
        {
            point = Random.Range(0, 51);
        }

        else 
        {
            point = Random.Range(-50, 0);
        }

        m_Tweet = TweetRepository.Instance.GetTweet(SelectedCategory, topic.Hashtags[Random.Range(0,topic.Hashtags.Count)], point);
    }

    private void OnDisable()
    {
        m_TextBox.text = string.Empty;
        m_LikeTextBox.text = string.Empty;
        m_RTTextBox.text = string.Empty;
        FeedView.SetActive(true);
    }
}
