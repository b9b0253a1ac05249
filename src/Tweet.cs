/*
 * Plain data holders for generated posts; a Tweet links one User and one TweetTopic.
 */
using System.Collections.Generic;
using UnityEngine;

public class User
{
    public int Avatar { get; set; }
    public string Username { get; set; }
    public string Handle { get; set; }
}

public class Tweet
{
    public User User { get; set; }
    public string Content { get; set; }
    /// <summary>
    /// This is compared with Topic.Point when feeds are generated, and the distance between the two
    /// sets the like and retweet counts.
    /// </summary>
    public int Point { get; set; }
    public int RetweetCount { get; set; }
    public int LikeCount { get; set; }
    public TweetTopic Topic { get; set; }
}

public class TweetTopic
{
    public int TopicId { get; set; }
    public List<string> Hashtags { get; set; }
    public TweetCategory TCategory { get; set; }
    public int Timeout { get; set; }
    public int Point { get; set; }
    public int MaxTweetCount { get; set; }
}
