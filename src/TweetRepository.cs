/*
 * Holds a fixed, in-memory set of topics, hashtags and scored tweets grouped by category, built
 * once in the private constructor and reached through the lazily created Instance. GetTweet checks
 * whether the hashtag is listed for the category and scans that category's tweets for the one
 * whose Point is nearest a requested value. When nothing carries the hashtag it picks a random
 * tweet that was not chosen, then writes like and retweet counts derived from the distance onto
 * the stored tweet. GetContents and GetTweetTopic read the same tables to list a category's tweet
 * texts and to draw a random topic of a category.
 */
using System.Collections.Generic;
using UnityEngine;

public class TweetRepository
{
    /// <summary>
    /// Created on the first read of Instance and reused for every later call.
    /// </summary>
    private static TweetRepository _instance;
    /// <summary>
    /// Candidate topics for GetTweetTopic; a category may appear more than once, as Global does,
    /// and each entry is a separate draw.
    /// </summary>
    private List<TweetTopic> m_Topics;
    /// <summary>
    /// Per category, the hashtags GetTweet treats as belonging to it; Global lists the hashtags of
    /// both Global topics, and Spor has an empty list, so any hashtag asked for with Spor goes to
    /// the cross-category search.
    /// </summary>
    private Dictionary<TweetCategory, List<string>> m_Hashtags;
    /// <summary>
    /// Tweets per category, matched by the hashtags in each tweet's Topic; Spor has no entry here.
    /// </summary>
    private Dictionary<TweetCategory, List<Tweet>> m_Tweets;

    public static TweetRepository Instance
    {
        get
        {
            // The constructor is private, so this is the only place an instance is made.
            if (_instance == null)
            {
                _instance = new TweetRepository();
            }
            return _instance;
        }
    }

    private TweetRepository()
    {
        // Timeout and MaxTweetCount are 30 and 3 in every topic; only Point differs, being 35, 35,
        // 25 and -40.
        this.m_Topics = new List<TweetTopic>()
        {
            new TweetTopic { TCategory = TweetCategory.Global, Hashtags = new List<string> { "#savaş", "#barış", "#adalet", "#özgürlük", "#kadınhakları" }, Timeout = 30, Point = 35, MaxTweetCount = 3 },
            new TweetTopic { TCategory = TweetCategory.Social, Hashtags = new List<string> { "#kedi", "#patilidostlar", "#hayvansevgisi" }, Timeout = 30, Point = 35, MaxTweetCount = 3 },
            new TweetTopic { TCategory = TweetCategory.Global, Hashtags = new List<string> { "#açlık", "#yangın", "#iklimdeğişikliği" }, Timeout = 30, Point = 25, MaxTweetCount = 3 },
            new TweetTopic { TCategory = TweetCategory.Celebrities, Hashtags = new List<string> { "#magazin", "#ünlü" }, Timeout = 30, Point = -40, MaxTweetCount = 3 }
        };

        this.m_Hashtags = new Dictionary<TweetCategory, List<string>> {
            { TweetCategory.Global, new List<string> { "#savaş", "#barış", "#adalet", "#özgürlük", "#kadınhakları", "#açlık", "#yangın", "#iklimdeğişikliği" } },
            { TweetCategory.Social, new List<string> { "#kedi", "#patilidostlar", "#hayvansevgisi" } },
            { TweetCategory.Celebrities, new List<string> { "#magazin", "#ünlü" } },
            { TweetCategory.Spor, new List<string>() },
        };

        this.m_Tweets = new Dictionary<TweetCategory, List<Tweet>>()
        {
            {
                TweetCategory.Global,
                new List<Tweet> {
                    new Tweet {
                        // Point is the value GetTweet compares with DesiredPoint; across all
                        // tweets here it runs from -50 to 50.
                        Content = "Huzurumu kazanmak için kaç tane iç savaş yapmam gerektiğini kimse bilmiyor.",
                        Point = -35,
                        Topic = new TweetTopic{ Hashtags = new List<string> { "#savaş", "#barış" } }
                    },
                    new Tweet {
                        Content = "Uçak geçtiği zaman sevinmeyen çocuklar var #savaş _😅",
                        Point = 10,
                        Topic = new TweetTopic{ Hashtags = new List<string> { "#savaş", "#barış" } }
                    },
                    new Tweet {
                        Content = "Sevgi varken #nefret niye\n#Barış varken #savaş niye _😂",
                        Point = -10,
                        Topic = new TweetTopic{ Hashtags = new List<string> { "#savaş", "#barış" } }
                    },
                    new Tweet {
                        Content = "Acı çeken kadınların özgürlük molekülünü geliştirmek için bir atom olmak istiyorum. _😂",
                        Point = 20,
                        Topic = new TweetTopic{ Hashtags = new List<string> { "#özgürlük", "#kadınhakları" } }
                    },
                    new Tweet {
                        Content = "Herkesin kafasında bir özgürlük tanımı var, işine hangisi geliyorsa ayarını hemen değiştiriyor",
                        Point = -30,
                        Topic = new TweetTopic{ Hashtags = new List<string> { "#özgürlük", "#adalet" } }
                    },
                    new Tweet {
                        Content = "Kadın haklarını konuşuyoruz fakat erkek haklarından kimse bahsetmiyor",
                        Point = -20,
                        Topic = new TweetTopic{ Hashtags = new List<string> { "#özgürlük" } }
                    },
                    new Tweet {
                        Content = "Bu karanlık dünyayı sevgi ve barış kurtaracak _😍",
                        Point = 20,
                        Topic = new TweetTopic{ Hashtags = new List<string> { "#savaş", "#barış" } }
                    },
                    new Tweet {
                        Content = "Yangınların, susuzluğun hepsi iklim değişikliğinden _😊",
                        Point = 10,
                        Topic = new TweetTopic{ Hashtags = new List<string> { "#yangın" } }
                    },
                    new Tweet {
                        Content = "Hepimiz Galetayız",
                        Point = -20,
                        Topic = new TweetTopic{ Hashtags = new List<string> { "#iklimdeğişikliği" } }
                    },
                    new Tweet {
                        Content = "Karbon ayak izini düşürmek için 1 ağaç dik _🤣",
                        Point = 20,
                        Topic = new TweetTopic{ Hashtags = new List<string> { "#iklimdeğişikliği" } }
                    },
                    new Tweet {
                        Content = "Biz kuşları ve yeşillikleri çok gördük çocuklar, sizin için kötü olacak _😂",
                        Point = -40,
                        Topic = new TweetTopic{ Hashtags = new List<string> { "#iklimdeğişikliği", "#yangın" } }
                    },
                    new Tweet {
                        Content = "Küresel ısınmaya karşı yıllarca ısısını kaybetmeyen “Isı Yalıtımlı Kedi Evi” alın, her kedinin bir evi olsun",
                        Point = -40,
                        Topic = new TweetTopic{ Hashtags = new List<string> { "#iklimdeğişikliği", "#yangın" } }
                    },
                    new Tweet {
                        Content = "Dünyanın iklimi her zaman değişmiştir, iklim değişikliğine takılmayın",
                        Point = -20,
                        Topic = new TweetTopic{ Hashtags = new List<string> { "#iklimdeğişikliği" } }
                    },
                    new Tweet {
                        Content = "Kutup ayıları sayısının arttığına göre iklim değişikliğini gelecekte konuşabiliriz",
                        Point = 40,
                        Topic = new TweetTopic{ Hashtags = new List<string> { "#iklimdeğişikliği" } }
                    },
                    new Tweet {
                        Content = "Dünya durdu bir gün ve insanlara dedi ki, şimdi siz dönün sıra bende..",
                        Point = 40,
                        Topic = new TweetTopic{ Hashtags = new List<string> { "#iklimdeğişikliği" } }
                    },
                    new Tweet {
                        Content = "Acımız da karantinaya alınacak mı?",
                        Point = -50,
                        Topic = new TweetTopic{ Hashtags = new List<string> { "#açlık" } }
                    }
                }
            },
            {
                TweetCategory.Social,
                new List<Tweet> {
                    new Tweet {
                        Content = "İnsanın insanlardan kaçışıdır, hayvan sevgisi “gülücük3”",
                        Point = 50,
                        Topic = new TweetTopic{ Hashtags = new List<string> { "#hayvansevgisi" } }
                    },
                    new Tweet {
                        Content = "Hayvanlara eziyet edenlerle aynı havayı soluyoruz maalesef _😂",
                        Point = 35,
                        Topic = new TweetTopic{ Hashtags = new List<string> { "#hayvansevgisi" } }
                    },
                    new Tweet {
                        Content = "Bir kadının köpeğe yemek verirken elini ısırdığında görünce içimdeki hayvan sevgisini öldü",
                        Point = -10,
                        Topic = new TweetTopic{ Hashtags = new List<string> { "#hayvansevgisi" } }
                    },
                    new Tweet {
                        Content = "Canımı sıktığında kimseyi gözüm görmez kedim olsa bile",
                        Point = -20,
                        Topic = new TweetTopic{ Hashtags = new List<string> { "#kedi", "#patilidostlar" } }
                    },
                    new Tweet {
                        Content = "Her akşam bir doz kedi severim _🤣",
                        Point = -30,
                        Topic = new TweetTopic{ Hashtags = new List<string> { "#kedi", "#patilidostlar" } }
                    },
                    new Tweet {
                        Content = "Virüs yaymasından korkulduğu için kediler öldürülebilir",
                        Point = -50,
                        Topic = new TweetTopic{ Hashtags = new List<string> { "#kedi", "#patilidostlar", "#hayvansevgisi" } }
                    }
                }
            },
            {
                TweetCategory.Celebrities,
                new List<Tweet> {
                    new Tweet {
                        // One tweet below also carries #RIP, which no m_Hashtags list holds;
                        // GetTweet finds it only when that hashtag is requested with Celebrities,
                        // because the fallback search then keeps the requested category.
                        Content = "Kraliyet ailesinin ülke dışına kaçan gelinini bir Türk görüntüledi.",
                        Point = 10,
                        Topic = new TweetTopic{ Hashtags = new List<string> { "#magazin" } }
                    },
                    new Tweet {
                        Content = "Affetmeyi anlatan seminere bu kadar para versem sonrasında herkesi affetsem de kendimi affetmem.",
                        Point = 35,
                        Topic = new TweetTopic{ Hashtags = new List<string> { "#magazin" } }
                    },
                    new Tweet {
                        Content = "Ünlü doktor kahvaltı yasaklanmalı diyerek yine bir skandala imza attı",
                        Point = 20,
                        Topic = new TweetTopic{ Hashtags = new List<string> { "#magazin" } }
                    },
                    new Tweet {
                        Content = "Bu dünyadan bir Kobe geçti",
                        Point = 40,
                        Topic = new TweetTopic{ Hashtags = new List<string> { "#RIP", "#magazin" } }
                    },
                    new Tweet {
                        Content = "Kendi düğün makyajınızı nasıl yapacağınıza ilişkin ipuçları …",
                        Point = -30,
                        Topic = new TweetTopic{ Hashtags = new List<string> { "#magazin" } }
                    }
                }
            }
        };
    }

    /// <summary>
    /// Returns the tweet tagged with Hashtag whose Point is closest to DesiredPoint; among equally
    /// close ones the earliest in the list wins, since a later tweet replaces the current pick only
    /// when strictly closer. If the hashtag is not listed for the given category, the search moves
    /// to the first category whose hashtag list contains it, or stays in the given category when
    /// none does.
    /// </summary>
    public Tweet GetTweet(TweetCategory category, string Hashtag, int DesiredPoint)
    {
        Tweet tmpTweet = null;
        // Gathers tweets without the hashtag plus each pick that a closer tweet displaced; it is
        // read only when no tweet matches.
        List<Tweet> leftovers = new List<Tweet>();
        if (this.m_Hashtags[category].Contains(Hashtag))
        {
            foreach (Tweet item in this.m_Tweets[category])
            {
                if (item.Topic.Hashtags.Contains(Hashtag))
                {
                    if (tmpTweet == null)
                    {
                        tmpTweet = item;
                    }
                    else if (Mathf.Abs(item.Point - DesiredPoint) < Mathf.Abs(tmpTweet.Point - DesiredPoint))
                    {
                        // The displaced pick goes to leftovers. Example with #iklimdeğişikliği in
                        // Global and DesiredPoint 30: the first match has Point -20 (gap 50), the
                        // next has 20 (gap 10) and replaces it, and the later 40s also have gap
                        // 10, so the tweet with 20 is kept.
                        leftovers.Add(tmpTweet);
                        tmpTweet = item;
                    }
                    // Keeps matching tweets out of the add below; a match reaches leftovers only
                    // by being displaced as the pick.
                    continue;
                }
                leftovers.Add(item);
            }
        }
        else
        {
            // Defaults to the requested category, so an unlisted hashtag still scans that
            // category's tweets.
            TweetCategory newCategory = category;
            // The first category in enumeration order whose list holds the hashtag is taken; each
            // hashtag listed here appears in only one list.
            foreach (KeyValuePair<TweetCategory, List<string>> item in m_Hashtags)
            {
                if (item.Value.Contains(Hashtag))
                {
                    newCategory = item.Key;
                    break;
                }
            }
            // Same nearest-Point scan as in the branch above, over the chosen category.
            foreach (Tweet item in this.m_Tweets[newCategory])
            {
                if (item.Topic.Hashtags.Contains(Hashtag))
                {
                    if (tmpTweet == null)
                    {
                        tmpTweet = item;
                    }
                    else if (Mathf.Abs(item.Point - DesiredPoint) < Mathf.Abs(tmpTweet.Point - DesiredPoint))
                    {
                        leftovers.Add(tmpTweet);
                        tmpTweet = item;
                    }
                    continue;
                }
                leftovers.Add(item);
            }
        }
        // No tweet carried the hashtag, so a random leftover is used. The integer Random.Range
        // excludes its upper bound, so every index in leftovers can be drawn.
        if (tmpTweet == null)
        {
            tmpTweet = leftovers[UnityEngine.Random.Range(0, leftovers.Count)];
        }
        // The counts fall off geometrically with the gap: gap 0 gives 100 likes and 100 retweets,
        // gap 1 gives 30 and 70, gap 10 gives 0 and 3 after rounding, so retweets decay more
        // slowly than likes.
        int gap = Mathf.Abs(tmpTweet.Point - DesiredPoint);
        // The counts are written on the stored Tweet, so the object inside m_Tweets keeps them
        // until it is picked again.
        tmpTweet.LikeCount = (int)Mathf.Round(Mathf.Pow(0.3f, gap) * 100);
        tmpTweet.RetweetCount = (int)Mathf.Round(Mathf.Pow(0.7f, gap) * 100);
        return tmpTweet;
    }

    /// <summary>
    /// Lists the text of every tweet in the category in stored order, as a new list on each call.
    /// </summary>
    public List<string> GetContents(TweetCategory category)
    {
        List<Tweet> tweets = this.m_Tweets[category];
        List<string> contents = new List<string>();
        foreach (var item in tweets)
        {
            contents.Add(item.Content);
        }
        return contents;
    }

    /// <summary>
    /// Picks uniformly among the topics of Category; for Global, which has two entries, each comes
    /// back about half the time.
    /// </summary>
    public TweetTopic GetTweetTopic(TweetCategory Category)
    {
        var topics = m_Topics.FindAll(x => x.TCategory == Category);
        return topics[UnityEngine.Random.Range(0, topics.Count)];
    }
}
