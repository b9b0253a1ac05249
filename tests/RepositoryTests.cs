/*
 * Checks the shared TweetRepository and UserRepository instances and RpitterManager.GenerateFeed
 * against fixed data: which post GetTweet picks for a category, a hashtag and a desired point, how
 * many distinct users GetUser serves, and what a generated feed holds.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's clock and invoke list are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RepositoryTests
{
    [Fact]
    public void GetTweetTakesThePostNearestTheDesiredPointAndCountsFromTheGap()
    {
        // The #savaş posts of Global have -35, 10, -10 and 20 points: 12 is nearest 10, a gap of 2.
        var tweet = TweetRepository.Instance.GetTweet(TweetCategory.Global, "#savaş", 12);

        Assert.Equal(10, tweet.Point);
        // The gap of 2 between the desired 12 and the chosen post's 10 points gives these 9 likes
        // and 49 retweets.
        Assert.Equal(9, tweet.LikeCount);
        Assert.Equal(49, tweet.RetweetCount);
    }

    [Fact]
    public void GetTweetSearchesTheCategoryOfAHashtagOfAnotherCategory()
    {
        // Asked for Social, #savaş still comes from Global; an exact match at -35, a gap of 0,
        // gives 100 likes and 100 retweets.
        var tweet = TweetRepository.Instance.GetTweet(TweetCategory.Social, "#savaş", -35);

        Assert.Equal(-35, tweet.Point);
        Assert.Equal(100, tweet.LikeCount);
        Assert.Equal(100, tweet.RetweetCount);
    }

    [Fact]
    public void GetTweetGivesAPostOfTheCategoryWhenNoneCarriesTheHashtag()
    {
        var tweet = TweetRepository.Instance.GetTweet(TweetCategory.Celebrities, "#ünlü", 0);

        Assert.Contains(tweet.Content, TweetRepository.Instance.GetContents(TweetCategory.Celebrities));

        // A hashtag of another category, carried by none of its posts: a post of that category.
        tweet = TweetRepository.Instance.GetTweet(TweetCategory.Global, "#ünlü", 0);

        Assert.Contains(tweet.Content, TweetRepository.Instance.GetContents(TweetCategory.Celebrities));
    }

    [Fact]
    public void GetUserHasFortyUsersNoTwoAlike()
    {
        // Indexes 0 to 39 are valid and 40 throws; every avatar fits the 43 sprites, 0 to 42, that
        // the scene hands the grid.
        var users = Enumerable.Range(0, 40).Select(i => UserRepository.Instance.GetUser(i)).ToList();

        Assert.Equal(40, users.Select(user => user.Username).Distinct().Count());
        Assert.Equal(40, users.Select(user => user.Handle).Distinct().Count());
        Assert.Equal(40, users.Select(user => user.Avatar).Distinct().Count());
        Assert.All(users, user => Assert.InRange(user.Avatar, 0, 42));
        // GetUser with no index returns one of these same forty.
        Assert.Contains(UserRepository.Instance.GetUser(), users);
        Assert.Throws<ArgumentOutOfRangeException>(() => UserRepository.Instance.GetUser(40));
    }

    [Fact]
    public void GenerateFeedGivesCountPostsOfOneTopicOfTheCategory()
    {
        // The feed object never ran a frame, so GenerateFeed is called without Awake or Start
        // having run on it.
        var feed = new GameObject("Feed").AddComponent<RpitterManager>().GenerateFeed(TweetCategory.Global, 20);

        Assert.Equal(20, feed.Count);
        Assert.Single(feed.Select(tweet => tweet.Topic).Distinct());
        Assert.Equal(TweetCategory.Global, feed[0].Topic.TCategory);
        // Every post shares one topic of the asked category and has a point from -50 to 50.
        Assert.All(feed, tweet => Assert.InRange(tweet.Point, -50, 50));
    }
}
