/*
 * Generates feeds of fake posts for one topic. Each post gets a random user and a point drawn from
 * a shrinking budget. Its like and retweet counts fall off as its point moves away from the
 * topic's point, and its content is a random line with underscores turned into spaces. The two
 * GenerateFeed overloads run the same loop and differ only in whether the caller or chance picks
 * the category.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class RpitterManager : MonoBehaviour
{
    private static RpitterManager m_Instance;
    /// <summary>
    /// Caps each post's point at plus or minus this value, whatever budget remains.
    /// </summary>
    private int m_MaxPoints = 50;


    public List<Tweet> GenerateFeed(TweetCategory Category, int Count)
    {
        var result = new List<Tweet>();
        var topic = TweetRepository.Instance.GetTweetTopic(Category);
        // The budget is the topic's point times Count, less the points already handed out. With
        // topic point 10 and Count 10, it starts at 100 and is capped to 50. A random value of 0.4
        // then gives a first post of 20 and leaves 80.
        var ptsLeft = topic.Point * Count;
        var genPts = 0;

        for (int i = 0; i < Count; i++)
        {
            var tweet = new Tweet();
            var ptsLeftTmp = ptsLeft - genPts;

            if (ptsLeftTmp > m_MaxPoints)
                ptsLeftTmp = m_MaxPoints;

            else if (ptsLeftTmp < -m_MaxPoints)
                ptsLeftTmp = -m_MaxPoints;

            tweet.User = UserRepository.Instance.GetUser();
            tweet.Point = (int)(Random.value * ptsLeftTmp);
            var dist = Mathf.Abs(tweet.Point - topic.Point);
            // The counts decay with distance: a distance of 0 gives 100 likes and 100 retweets, 1
            // gives 30 and 70, and 5 gives 0 and 17.
            tweet.LikeCount = (int)Mathf.Round(Mathf.Pow(0.3f, dist)*100);
            tweet.RetweetCount = (int)Mathf.Round(Mathf.Pow(0.7f, dist)*100);
            tweet.Topic = topic;

            var contents = TweetRepository.Instance.GetContents(topic.TCategory);
            tweet.Content = contents[Random.Range(0, contents.Count)];
            tweet.Content = tweet.Content.Replace('_', ' ');

            genPts += tweet.Point;

            result.Add(tweet);
        }

        return result;
    }


    public List<Tweet> GenerateFeed(int Count)
    {
        var result = new List<Tweet>();
        // The int Random.Range excludes 4, so only the category values 1, 2 and 3 are drawn.
        var tmpCategory = ((TweetCategory)Random.Range(1, 4));
        var topic = TweetRepository.Instance.GetTweetTopic(tmpCategory);
        var ptsLeft = topic.Point * Count;
        var genPts = 0;

        for (int i = 0; i < Count; i++)
        {
            var tweet = new Tweet();
            var ptsLeftTmp = ptsLeft - genPts;

            if (ptsLeftTmp > m_MaxPoints)
                ptsLeftTmp = m_MaxPoints;

            else if (ptsLeftTmp < -m_MaxPoints)
                ptsLeftTmp = -m_MaxPoints;

            tweet.User = UserRepository.Instance.GetUser();
            tweet.Point = (int)(Random.value * ptsLeftTmp);
            var dist = Mathf.Abs(tweet.Point - topic.Point);
            tweet.LikeCount = (int)Mathf.Round(Mathf.Pow(0.3f, dist) * 100);
            tweet.RetweetCount = (int)Mathf.Round(Mathf.Pow(0.7f, dist) * 100);
            tweet.Topic = topic;

            var contents = TweetRepository.Instance.GetContents(topic.TCategory);
            tweet.Content = contents[Random.Range(0, contents.Count)];
            tweet.Content = tweet.Content.Replace('_', ' ');

            genPts += tweet.Point;

            result.Add(tweet);
        }

        return result;
    }

    // Start is called before the first frame update
    void Awake()
    {
        // Only the first instance to wake is stored in the static field; later ones leave it
        // unchanged.
        if (m_Instance == null)
        {
            m_Instance = this;
        }
    }

    // Update is called once per frame
    void Start()
    {
        
    }

    void Update()
    {
    }
}
