/*
 * Fills a UI grid with fake posts: Start adds numberCreate cards, then CreateTweet keeps adding
 * one card at a time by re-invoking itself. Each card is a clone of prefab under this object,
 * filled from a fresh feed of the RpitterManager on the same GameObject.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class PopulateGrid : MonoBehaviour
{
    public List<Sprite> imagesArr = new List<Sprite>();

    private Texture2D myTexture;


    // Start is called before the first frame update
     public GameObject prefab;
    RpitterManager generator;

    public List<Tweet> rpList;
    public int numberCreate;

    private float m_NewTweetTime;
    private float m_NewTweetMin = 1f;
    private float m_NewTweetMax = 5f;

    void Start()
    {
        generator = GetComponent<RpitterManager>();
        Populate(numberCreate);
        m_NewTweetTime = Random.Range(m_NewTweetMin, m_NewTweetMax);
        // CreateTweet is invoked by its name as a string, so renaming the method silently ends the
        // chain.
        Invoke("CreateTweet", Random.Range(0.5f, 1.5f));
    }

    void CreateTweet()
    {
        Populate(1);

        // The int overload excludes 10, so the next card follows after a whole 3 to 9 seconds.
        Invoke("CreateTweet", Random.Range(3,10));
    }

    void Update()
    {
        m_NewTweetTime -= Time.deltaTime;
    }

    void Populate(int n)
    {
        for (int i = 0; i < n; i++)
        {
            var go = Instantiate(prefab, transform, false);

            // Toggling the clone runs its enable handlers again, and ForceUpdateCanvases
            // recomputes canvas layout now rather than at the end of the frame.
            go.SetActive(false);
            go.SetActive(true);

            Canvas.ForceUpdateCanvases();

            rpList = generator.GenerateFeed(10);

            // The int Random.Range excludes 9, so only entries 0 to 8 of the ten-post feed are
            // ever used.
            var index = Random.Range(0, 9);
            go.transform.Find("Name").GetComponent<TextMeshProUGUI>().text = rpList[index].User.Username;
            go.transform.Find("Handle").GetComponent<TextMeshProUGUI>().text = rpList[index].User.Handle;
            var tweetText = go.transform.Find("Tweet").GetComponent<TextMeshProUGUI>();
            var hashtag = rpList[index].Topic.Hashtags[Random.Range(0,rpList[index].Topic.Hashtags.Count)];

            // About three posts in ten get one of the topic's hashtags appended after a space.
            if (Random.Range(0f, 1f) < .3f)
            {
                tweetText.text = rpList[index].Content + " " + hashtag;
            }
            else 
            {
                tweetText.text = rpList[index].Content;
            }

            var rt = go.transform.Find("RTCount").GetComponent<TextMeshProUGUI>();
            var lc = go.transform.Find("LikeCount").GetComponent<TextMeshProUGUI>();

            // A zero count shows 0 to 19. A post less than 3 points below its topic's point, or
            // any post above it, shows 10K to 99K. Otherwise the count is scaled by 10 to 99, so
            // 30 times 50 shows 1500. Likes below follow the same rules.
            if (rpList[index].RetweetCount == 0)
            {
                rt.text = Random.Range(0,20).ToString();
            }
            else if (rpList[index].Topic.Point- rpList[index].Point < 3) {
                rt.text = Random.Range(10, 100).ToString() + "K";
            }
            else {
                rt.text = (rpList[index].RetweetCount * Random.Range(10, 100)).ToString();
            }

            if (rpList[index].LikeCount == 0)
            {
                lc.text = Random.Range(0, 20).ToString();
            }
            else if (rpList[index].Topic.Point - rpList[index].Point < 3)
            {
                lc.text = Random.Range(10, 100).ToString() + "K";
            }
            else 
            {
                lc.text = (rpList[index].LikeCount * Random.Range(10, 100)).ToString();
            }

            var image = go.transform.Find("ProfilePic").GetComponent<SpriteRenderer>();
            image.transform.localScale = new Vector3(10, 10);

            // Avatar indexes imagesArr directly, so it must be below imagesArr.Count.
            image.sprite = imagesArr[rpList[index].User.Avatar];
        }
    }
}
