/*
 * Plays the scene built in example/Scene.cs through its typed commands and checks when each view
 * appears and goes: waits run as 0.02-second frames, and Scene.Find returns null for anything not
 * shown, so the Null and NotNull asserts are visibility checks. Started brings a fresh scene to
 * the game's canvas, after which a right click opens a five-button radial menu, buttons named 0 to
 * 4, leading to the post, selfie, DM and cat views. Every test builds its own Scene, yet the stub
 * engine's clock and pending Invoke calls carry over between tests.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The scene jobs, through the scene that example/ builds and its typed commands, as a player plays them.
/// </summary>
public class SceneTests
{
    [Fact]
    public void ThePhoneShows2Point3SecondsAfterTheStart()
    {
        var scene = new Scene();
        // 2.2 seconds is 110 frames and the next 0.2 adds 10 more, so the phone appears after 2.2
        // and by 2.4 seconds.
        scene.Run("wait 2.2");
        Assert.Null(scene.Find("Phone"));

        scene.Run("wait 0.2");
        Assert.NotNull(scene.Find("Phone"));
    }

    [Fact]
    public void ClickingThePhoneHidesItThenShowsTheCanvas()
    {
        var scene = new Scene();
        scene.Run("wait 2.4");
        scene.Run("click Phone");
        // After the click the phone is still shown at 0.46 seconds and gone by 0.5.
        scene.Run("wait 0.46");
        Assert.NotNull(scene.Find("Phone"));

        scene.Run("wait 0.04");
        Assert.Null(scene.Find("Phone"));
        Assert.True(scene.Find("Character").GetComponent<Animator>().GetBool("runIt"));

        // The canvas follows between 2.8 and 2.86 seconds after the phone hid.
        scene.Run("wait 2.8");
        Assert.Null(scene.Find("Canvas"));
        scene.Run("wait 0.06");
        Assert.NotNull(scene.Find("Canvas"));
        Assert.Null(scene.Find("Phone"));
    }

    [Fact]
    public void TheFeedShowsItsCardsThenOneMoreAtATime()
    {
        var scene = Started();
        var grid = scene.Find("Feed").GetComponent<PopulateGrid>();
        Assert.Equal(grid.numberCreate, grid.transform.childCount);
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            var card = grid.transform.GetChild(i);
            Assert.NotEmpty(card.Find("Name").GetComponent<TextMeshProUGUI>().text);
            Assert.StartsWith("@", card.Find("Handle").GetComponent<TextMeshProUGUI>().text);
            Assert.NotEmpty(card.Find("Tweet").GetComponent<TextMeshProUGUI>().text);
            Assert.NotEmpty(card.Find("RTCount").GetComponent<TextMeshProUGUI>().text);
            Assert.NotEmpty(card.Find("LikeCount").GetComponent<TextMeshProUGUI>().text);
            Assert.Contains(card.Find("ProfilePic").GetComponent<SpriteRenderer>().sprite, grid.imagesArr);
        }

        // A new card arrives within 1.5 seconds, then 9 more seconds add one to three more.
        scene.Run("wait 1.5");
        Assert.Equal(grid.numberCreate + 1, grid.transform.childCount);
        scene.Run("wait 9");
        Assert.InRange(grid.transform.childCount, grid.numberCreate + 2, grid.numberCreate + 4);
    }

    [Fact]
    public void TheRightClickOpensTheRadialMenuAndItsSubmenus()
    {
        var scene = Started();
        var menu = scene.Find("Menu").GetComponent<TweetAction>();
        scene.Run("right");
        Assert.Equal(menu.ActionTextList, Labels(scene));
        // Each of the five buttons has its centre 300 units from the menu's centre.
        Assert.All(Enumerable.Range(0, 5), i => Assert.Equal(300, FromCentre(scene.Find(i.ToString())), 3));

        scene.Run("click 0");
        // Opening submenu 0 puts a back button with an empty label, showing BackImage, in slot 0
        // ahead of the three entries.
        Assert.Equal(new[] { "" }.Concat(menu.ActionSubTextList[0].SubListTextList), Labels(scene));
        Assert.Same(menu.BackImage, scene.Find("0").GetComponent<Image>().sprite);

        // The back button returns to the main labels; Close, button 3, hides them all, and right
        // clicks after that open nothing.
        scene.Run("click 0");
        Assert.Equal(menu.ActionTextList, Labels(scene));
        scene.Run("click 3");
        Assert.Empty(Labels(scene));
        scene.Run("right");
        scene.Run("right");
        Assert.Empty(Labels(scene));
    }

    [Fact]
    public void APostIsTypedOutThenItsCountsJoinTheTotalsOnce()
    {
        var scene = Started();
        scene.Run("right");
        scene.Run("click 0");
        // With the back button in slot 0, button 2 is the second entry, Celebrities, which the
        // sender records.
        scene.Run("click 2");
        Assert.Null(scene.Find("Feed"));
        Assert.Equal(TweetCategory.Celebrities, scene.Find("PostView").GetComponent<RpitSender>().SelectedCategory);

        scene.Run("wait 0.1");
        // A tenth of a second in, the post shows one or two characters as it is typed out.
        Assert.InRange(Shown(scene, "Post").Length, 1, 2);
        // Polls one frame at a time until the like count appears.
        while (Shown(scene, "Likes") == "")
        {
            scene.Run("wait 0.02");
        }
        Assert.Contains(Shown(scene, "Post"), TweetRepository.Instance.GetContents(TweetCategory.Celebrities));
        int likes = int.Parse(Shown(scene, "Likes"));
        int shares = int.Parse(Shown(scene, "Shares"));

        scene.Run("wait 4.9");
        Assert.NotNull(scene.Find("PostView"));
        scene.Run("wait 0.2");
        Assert.Null(scene.Find("PostView"));
        Assert.NotNull(scene.Find("Feed"));
        // The totals start from 117 likes, 12 shares and 89 followers; followers gain (likes / 187
        // + shares / 55) / 2 in integer division, so 400 likes and 120 shares give (2 + 2) / 2 =
        // 2, or 91.
        Assert.Equal((117 + likes).ToString(), Shown(scene, "TotalLikes"));
        Assert.Equal((12 + shares).ToString(), Shown(scene, "TotalShares"));
        Assert.Equal((89 + (likes / 187 + shares / 55) / 2).ToString(), Shown(scene, "Followers"));
    }

    [Fact]
    public void ASelfieShowsForThreeSeconds()
    {
        var scene = Started();
        scene.Run("right");
        scene.Run("click 1");
        scene.Run("click 2");
        Assert.Null(scene.Find("Feed"));
        scene.Run("wait 2.9");
        Assert.NotNull(scene.Find("Selfie"));

        scene.Run("wait 0.2");
        Assert.Null(scene.Find("Selfie"));
        Assert.NotNull(scene.Find("Feed"));
    }

    [Fact]
    public void ADirectMessageShowsThenTheFeedIsBack()
    {
        var scene = Started();
        scene.Run("right");
        scene.Run("click 2");
        scene.Run("click 3");
        Assert.Null(scene.Find("Feed"));
        Assert.Contains(Shown(scene, "Message"), scene.Find("DM").GetComponent<YuruyusScript>().dm);

        scene.Run("wait 3.1");
        Assert.Null(scene.Find("DM"));
        Assert.NotNull(scene.Find("Feed"));
    }

    [Fact]
    public void KickingTheCatFromTheMenuPlaysTheKickThenHandsTheFeedBack()
    {
        var scene = Started();
        var kick = scene.Find("Character").GetComponent<Animation>();
        scene.Run("right");
        // Kick the cat has no submenu, so one click hides the menu labels and the feed and shows
        // CatView.
        scene.Run("click 4");
        Assert.Null(scene.Find("Feed"));
        Assert.NotNull(scene.Find("CatView"));
        Assert.Empty(Labels(scene));

        // The Character's kick starts between 2.4 and 2.6 seconds, and CatView gives way to the
        // feed within 0.5 more.
        scene.Run("wait 2.4");
        Assert.False(kick.isPlaying);
        scene.Run("wait 0.2");
        Assert.True(kick.isPlaying);
        scene.Run("wait 0.5");
        Assert.Null(scene.Find("CatView"));
        Assert.NotNull(scene.Find("Feed"));
    }

    [Fact]
    public void ClickingTheCatPlaysItsAnimation()
    {
        var scene = new Scene();
        // The click comes before any frame, so it reaches the cat's script before Awake or Start
        // has run.
        scene.Run("click Cat");

        Assert.True(scene.Find("Cat").GetComponent<Animation>().isPlaying);
    }

    [Fact]
    public void ChangeChannelSetsTheCategoryAndRestartsTheClipTime()
    {
        var scene = new Scene();
        var tv = scene.Find("TV").GetComponent<TVManager>();
        scene.Run("wait 3");
        // ChangeChannel is called directly, outside any command; the clip time reads 2 two seconds
        // later, so it counts from the change and not from the start 3 seconds earlier.
        tv.ChangeChannel(TweetCategory.Global);
        scene.Run("wait 2");

        Assert.Equal(TweetCategory.Global, tv.GetCurrentCategory());
        Assert.Equal(2, tv.GetClipTime());
    }

    /// <summary>
    /// The phone is clicked once it shows, and the game's canvas shows 3.35 seconds later.
    /// </summary>
    private static Scene Started()
    {
        var scene = new Scene();
        // 2.4 seconds is past the moment the phone shows, and 3.4 seconds after the click clears
        // the point at which the canvas appears.
        scene.Run("wait 2.4");
        scene.Run("click Phone");
        scene.Run("wait 3.4");
        return scene;
    }

    private static string Shown(Scene scene, string name)
    {
        return scene.Find(name).GetComponent<TextMeshProUGUI>().text;
    }

    private static string[] Labels(Scene scene)
    {
        var menu = scene.Find("Menu").transform;
        // Only buttons that are themselves active count, each read from its first child's Text.
        return Enumerable.Range(0, menu.childCount).Select(menu.GetChild)
            .Where(button => button.gameObject.activeSelf)
            .Select(button => button.GetChild(0).GetComponent<Text>().text).ToArray();
    }

    /// <summary>
    /// The distance of a button's centre from the menu's centre.
    /// </summary>
    private static float FromCentre(GameObject button)
    {
        float half = button.GetComponent<RectTransform>().sizeDelta.x / 2;
        // The position is taken as the button's corner; adding half its width gives the centre,
        // measured against the point 1920 / 1.8 ≈ 1066.7 across and 1080 / 2 = 540 up.
        float x = button.transform.position.x + half - Screen.width / 1.8f;
        float y = button.transform.position.y + half - Screen.height / 2;
        return (float)System.Math.Sqrt(x * x + y * y);
    }
}
