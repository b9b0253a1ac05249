// The host's part, as a Unity scene does it: builds the objects that the scripts of src/ expect,
// sets their inspector fields, runs the stand-in engine's frames and takes typed commands. The art
// is blank placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each Scene builds its own objects, but the stub Engine keeps one static clock and one list of
/// pending Invoke calls, so scenes made one after another share them.
/// </summary>
public class Scene
{
    public const string Usage = "commands: wait SECONDS | click NAME | right (the right mouse button)";

    /// <summary>
    /// Seconds a frame: 50 frames a second.
    /// </summary>
    public const float FrameTime = 0.02f;

    /// <summary>
    /// Only these roots and the objects under them get frames, show on screen and can be found or
    /// clicked; the card and button prefabs are made with new GameObject and kept out, so they
    /// never run and are only copied.
    /// </summary>
    public readonly List<GameObject> Roots = new List<GameObject>();

    public Scene()
    {
        var character = Root("Character");
        var animator = character.AddComponent<Animator>();
        var kick = character.AddComponent<Animation>();

        var phone = Root("Phone");
        // Phone and Canvas start inactive: Engine.Frame enables only scripts whose object is
        // active in the hierarchy, so nothing under them wakes until something activates them.
        phone.SetActive(false);
        var canvas = Root("Canvas");
        canvas.SetActive(false);
        // The camera script's field named canvas receives the phone object, not the Canvas root.
        Root("Camera").AddComponent<InitializeCanvas>().canvas = phone;
        var start = phone.AddComponent<StartTheGame>();
        start.animator = animator;
        start.canvas = canvas;

        // The feed card, a prefab outside the scene.
        var card = new GameObject("Card");
        foreach (var name in new[] { "Name", "Handle", "Tweet", "RTCount", "LikeCount" })
        {
            TextBox(card, name);
        }
        Child(card, "ProfilePic").AddComponent<SpriteRenderer>();

        var feed = Child(canvas, "Feed");
        var grid = feed.AddComponent<PopulateGrid>();
        feed.AddComponent<RpitterManager>();
        grid.prefab = card;
        grid.numberCreate = 3;
        // These are 43 blank sprites, indexes 0 to 42; being separate instances, they are told
        // apart by reference.
        grid.imagesArr = Enumerable.Range(0, 43).Select(avatar => new Sprite()).ToList();

        var post = Child(canvas, "PostView");
        post.SetActive(false);
        var sender = post.AddComponent<RpitSender>();
        sender.FeedView = feed;
        sender.ContentArea = TextBox(post, "Post");
        sender.LikeCounter = TextBox(post, "Likes");
        sender.RTCounter = TextBox(post, "Shares");
        sender.TotalLikeCounter = TextBox(canvas, "TotalLikes");
        sender.TotalRTCounter = TextBox(canvas, "TotalShares");
        sender.FollowerCounter = TextBox(canvas, "Followers");

        var dm = Child(canvas, "DM");
        dm.SetActive(false);
        var messages = dm.AddComponent<YuruyusScript>();
        messages.textObj = TextBox(dm, "Message");
        messages.mainMenu = feed;
        messages.dm = new List<string> { "hey, saw your post", "u up?", "nice feed" };

        var selfie = Child(canvas, "Selfie");
        selfie.SetActive(false);
        selfie.AddComponent<SELF_DESTROY>().otherView = feed;
        var catView = Child(canvas, "CatView");
        catView.SetActive(false);
        catView.AddComponent<SELF_DESTROY>().otherView = feed;

        // The menu button, a prefab outside the scene.
        var button = new GameObject("Button");
        button.AddComponent<Image>();
        button.AddComponent<Button>();
        Child(button, "Label").AddComponent<Text>();

        // AddComponent returns the component, so menu is the TweetAction on the new Menu child,
        // not that child.
        var menu = Child(canvas, "Menu").AddComponent<TweetAction>();
        menu.MButton = button;
        menu.BackImage = new Sprite();
        menu.ButtonImage = new Sprite();
        menu.Finger = new Texture2D();
        menu.ActionTextList = new List<string> { "Post", "Selfie", "DM", "Close", "Kick the cat" };
        // The five submenu lists line up by index with ActionTextList: Post has three entries,
        // Selfie and DM two each, Close and Kick the cat none.
        menu.ActionSubTextList = new[]
        {
            new[] { "Global", "Celebrities", "Social" },
            new[] { "Smile", "Pout" },
            new[] { "Crush", "Ex" },
            new string[0],
            new string[0]
        }.Select(entries => new SubMenItem { SubListTextList = entries.ToList() }).ToList();
        menu.PhoneObject = phone;
        menu.anim = kick;
        menu.TweetSendView = post;
        menu.FeedView = feed;
        menu.MainCanvas = canvas;
        menu.DMYuruView = dm;
        menu.SelfieCek = selfie;
        menu.KediCek = catView;

        var cat = Root("Cat");
        // The cat's own Animation goes to KickTheCat, while the Character's Animation, kick, went
        // to the menu's anim field.
        cat.AddComponent<KickTheCat>().kickIt = cat.AddComponent<Animation>();
        Root("TV").AddComponent<TVManager>();
    }

    /// <summary>
    /// A click or key press is followed by a frame that draws its result; a key press is seen in the
    /// frame after it.
    /// </summary>
    public string Run(string command)
    {
        // Splitting drops empty entries, so repeated or trailing spaces do not change the word
        // count.
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "wait"
            && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
        {
            // A wait becomes whole frames: 2.3 seconds gives 2.3 / 0.02 = 115 frames; a number
            // that fails to parse falls through to the usage text.
            Frames((int)Math.Round(seconds / FrameTime));
        }
        else if (words.Length == 2 && words[0] == "click")
        {
            // Find sees only active objects, so a hidden or unknown name returns a message and
            // runs no frame.
            var target = Find(words[1]);
            if (target == null)
            {
                return "nothing named " + words[1] + " is shown\n";
            }
            Engine.Click(target);
            Frames(1);
        }
        else if (words.Length == 1 && words[0] == "right")
        {
            Engine.Press(KeyCode.Mouse1);
            // The first frame moves the press into what GetKeyDown reports, and the second draws
            // its result.
            Frames(2);
        }
        else
        {
            return Usage + "\n";
        }
        // Only a recognised command that ran its frames returns the screen; the other paths
        // returned a message above.
        return Show();
    }

    /// <summary>
    /// The active objects, one a line, with the text that each shows.
    /// </summary>
    public string Show()
    {
        var screen = new StringBuilder();
        // Each object is indented two spaces for each level of depth below its root.
        foreach (var (item, depth) in Shown())
        {
            screen.Append(' ', depth * 2).Append(item.name);
            // A TextMeshProUGUI's text wins; Text is read only when there is no TextMeshProUGUI or
            // its text is null.
            var text = item.GetComponent<TextMeshProUGUI>()?.text ?? item.GetComponent<Text>()?.text;
            if (text != null)
            {
                // Newlines become spaces so each object stays on one line.
                screen.Append(": ").Append(text.Replace('\n', ' '));
            }
            if (item.GetComponent<Animation>()?.isPlaying == true)
            {
                screen.Append(" (animation playing)");
            }
            if (item.GetComponent<Animator>()?.GetBool("runIt") == true)
            {
                screen.Append(" (runIt)");
            }
            screen.Append('\n');
        }
        return screen.ToString();
    }

    public GameObject Find(string name)
    {
        // The search goes depth first through the roots in creation order, so among objects that
        // share a name, such as the children of copied cards, the first found wins.
        return Shown().Select(shown => shown.Item.gameObject).FirstOrDefault(item => item.name == name);
    }

    private IEnumerable<(Transform Item, int Depth)> Shown()
    {
        return Roots.SelectMany(root => Shown(root.transform, 0));
    }

    /// <summary>
    /// An inactive object hides its whole subtree, so checking activeSelf at each level is enough;
    /// a shown object comes before its children.
    /// </summary>
    private static IEnumerable<(Transform Item, int Depth)> Shown(Transform item, int depth)
    {
        if (!item.gameObject.activeSelf)
        {
            return Enumerable.Empty<(Transform, int)>();
        }
        return Enumerable.Range(0, item.childCount)
            .SelectMany(i => Shown(item.GetChild(i), depth + 1))
            .Prepend((item, depth));
    }

    private void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(Roots, FrameTime);
        }
    }

    private GameObject Root(string name)
    {
        var root = new GameObject(name);
        Roots.Add(root);
        return root;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        // The parent setter appends to the parent's child list, so children keep the order they
        // were made in.
        child.transform.parent = parent.transform;
        return child;
    }

    private static GameObject TextBox(GameObject parent, string name)
    {
        var box = Child(parent, name);
        // The text stays null until a script sets it, so Show lists the box by name alone.
        box.AddComponent<TextMeshProUGUI>();
        return box;
    }
}
