/*
 * Runs a radial action menu. Start turns each ActionTextList entry into a button named by its
 * index, and Update lays the buttons out on a circle every frame while the menu is open or hides
 * them all when it is closed. A click either opens an entry's sub-menu, whose items reuse the
 * buttons after the selected one, or swaps the feed for another view. The flags selectedMenu,
 * MenuOpen and SubMenuOpen link the click handler, the layout and the right mouse button. OnGUI
 * draws a finger texture as the cursor.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System.Linq;
using UnityEngine.UI;

public class TweetAction : MonoBehaviour
{

    public GameObject MButton;
    public Sprite BackImage;
    public Sprite ButtonImage;
    private float Radius;
    private RectTransform rectTransform;

    List<GameObject> MenuItems = new List<GameObject>();
    public List<string> ActionTextList = new List<string>();
    public List<SubMenItem> ActionSubTextList = new List<SubMenItem>();

    public Texture2D Finger;
    public GameObject PhoneObject;

    /// <summary>
    /// -1 means no entry is selected; otherwise this holds the index of the entry whose sub-menu is
    /// or was open.
    /// </summary>
    int selectedMenu = -1;
    bool MenuOpen = false;
    bool SubMenuOpen = false;

    [HideInInspector] public TweetAction Instance;

    public Animation anim;

	public GameObject TweetSendView;
	public GameObject FeedView;
    public GameObject MainCanvas;
    public GameObject DMYuruView;

    public GameObject SelfieCek;
    public GameObject KediCek;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }


    // Start is called before the first frame update
    void Start()
    {

        rectTransform = GetComponent<RectTransform>();

        int n = 0;
        for (int i = 0; i < ActionTextList.Count; i++)
        {

            var button = Instantiate(MButton, Vector3.zero, Quaternion.identity).GetComponent<Button>();

            // n advances with i, so each button's name is its index; the click handler parses it
            // back to a number.
            button.name = (n++).ToString();

            var tmpText = button.transform.GetChild(0).GetComponent<Text>();
            tmpText.text = ActionTextList[i];
            // Integer arithmetic scales size 14 to the screen width relative to 890 pixels, so a
            // 1920-pixel screen gives 26880 / 890 = 30.
            tmpText.fontSize = Mathf.FloorToInt(14 * Screen.width /890);

            button.onClick.AddListener(() =>
            {
                int selectedNumber = int.Parse(button.name);
                bool repeated = selectedNumber == selectedMenu;


                //SubMenu part 
                if (SubMenuOpen)
                {

                    // While its sub-menu is open, the selected entry serves as the back button.
                    // Clicking it closes the sub-menu but keeps the menu open.
                    if (repeated)
                    {
                        selectedMenu = -1;
                        SubMenuOpen = false;
                        return;
                    }

                    // Sub-items occupy the buttons right after the selected one, so with entry 0
                    // selected, button 2 is sub-item 1. If the sub-items wrapped past the last
                    // button, the result would be negative.
                    int selectedSubMenu = selectedNumber - selectedMenu - 1;

                    print(selectedMenu.ToString()+" Sub " + selectedSubMenu.ToString());

                    // Choosing a sub-item closes the whole menu. selectedMenu and SubMenuOpen keep
                    // their values until the right mouse button resets them.
                    ToggleMenu();

                    if (selectedMenu == 0) {

						// Entry 0 sends a post: sub-item 0 is Global, 1 is Celebrities and any
						// other is Social, each with an even chance of being positive. The
						// properties are set before activation because RpitSender reads them in
						// OnEnable.
						if (selectedSubMenu == 0) 
						{
							FeedView.SetActive(false);
							TweetSendView.GetComponent<RpitSender>().SelectedCategory = TweetCategory.Global;
							TweetSendView.GetComponent<RpitSender>().IsPositive = Random.Range(0f, 1f) >= .5f;
							TweetSendView.SetActive(true);
                        }

                        else if (selectedSubMenu == 1) 
						{
							FeedView.SetActive(false);
							TweetSendView.GetComponent<RpitSender>().SelectedCategory = TweetCategory.Celebrities;
							TweetSendView.GetComponent<RpitSender>().IsPositive = Random.Range(0f, 1f) >= .5f;
							TweetSendView.SetActive(true);
						}

						else 
						{
							FeedView.SetActive(false);
							TweetSendView.GetComponent<RpitSender>().SelectedCategory = TweetCategory.Social;
							TweetSendView.GetComponent<RpitSender>().IsPositive = Random.Range(0f, 1f) >= .5f;
							TweetSendView.SetActive(true);
						}
                    }

                    if (selectedMenu == 1) {

                        if (selectedSubMenu == 0) 
                        {
                            FeedView.SetActive(false);
                            SelfieCek.SetActive(true);
                        }

                        if (selectedSubMenu == 1)
                        {
                            FeedView.SetActive(false);
                            SelfieCek.SetActive(true);
                        }
                    }

                    // Entry 2 shows the DM view for sub-items 0 and 1; any other sub-item only
                    // logs.
                    if (selectedMenu == 2) {

                        if (selectedSubMenu == 0) 
                        {
                            FeedView.SetActive(false);
                            DMYuruView.SetActive(true);
                        }

                        else if (selectedSubMenu == 1) 
                        {
                            FeedView.SetActive(false);
                            DMYuruView.SetActive(true);
                        }

                        else 
                        {
                            print("0-2");
                        }
                    }
                    return;
                }
				selectedMenu = selectedNumber;
				print(selectedMenu);
				// ActionSubTextList needs an entry for every index that can be selected. An empty
				// label list means a direct action with no sub-menu.
				SubMenuOpen = (ActionSubTextList[selectedMenu].SubListTextList.Count != 0);
				if (!SubMenuOpen) 
				{
                    //This is for kick the cat action.
                    if (button.name == "4")
                    {
                        // Button 4 hides the feed, shows the cat view and, through the name-based
                        // Invoke of Piley, plays anim after 2.5 seconds.
                        FeedView.SetActive(false);
                        KediCek.SetActive(true);
                        Debug.Log("Pis Kedi");
                        Invoke("Piley", 2.5f);
                        ToggleMenu();
                        return;
                    }
                        ToggleMenu();
				}
				return;
            });
			button.transform.parent = transform;
            MenuItems.Add(button.gameObject);

        }
    }

    void Button_clicked()
    {
        print("click");
    }

    // This method must be called for kick the cat action.
    void Piley()
    {
        // This is reached only through Invoke("Piley"), so renaming it breaks that call by name.
        anim.Play();
    }

    // Update is called once per frame
    void Update()
    {
        if (MenuOpen)
        {
			//Calculate menu items distance from center.
			float angle = 360f / ActionTextList.Count;
            // Items are spaced evenly by angle, for example 72 degrees for five entries. Each item
            // is a square one sixth of this object's height.
            float itemHeight = rectTransform.rect.height / 6;

			Radius = (Screen.width < 800)
				? 110
				: 300;

            //Set positions according to sub menu status.
            if (SubMenuOpen)
            {
                for (int i = 0; i < MenuItems.Count; i++)
                {
                    MenuItems[i].SetActive(false);
                    
                    // Only the selected index is shown as the back button. It keeps the position
                    // it had in the main ring, because only the sub-items are placed here.
                    if (selectedMenu == i)
                    {
                        //Show selected menu item as the back button.
                        MenuItems[i].SetActive(true);
                        MenuItems[i].transform.GetChild(0).GetComponent<Text>().text = "";
                        MenuItems[i].GetComponent<Image>().sprite = BackImage;

                        var subList = ActionSubTextList[i].SubListTextList;

                        //Except selected menu, sort other menu items and text.
                        for (int j = 0; j < subList.Count; j++)
                        {
                            // The inner loop advances the outer i, so the outer loop skips the
                            // buttons used as sub-items. With entry 1 selected and two sub-items,
                            // buttons 2 and 3 show them and the outer loop resumes at 4.
                            i = i + 1;
                            // The modulo wraps to the first buttons when the sub-items run past
                            // the end. The angle still uses the unwrapped i, which points in the
                            // same direction.
                            int iMod = i % MenuItems.Count;

                            MenuItems[iMod].SetActive(true);

                            float x = Mathf.Cos(angle * i * Mathf.Deg2Rad) * Radius;
                            float y = Mathf.Sin(angle * i * Mathf.Deg2Rad) * Radius;

                            MenuItems[iMod].GetComponent<RectTransform>().sizeDelta = new Vector2(itemHeight, itemHeight);

                            var tmpText = MenuItems[iMod].transform.GetChild(0).GetComponent<Text>();
                            tmpText.fontSize = Mathf.FloorToInt(14 * Screen.width / 890);
                            tmpText.text = subList[j];

                            // Items are placed around a point at 1/1.8 of the screen width and
                            // half its height, offset by half an item on each axis.
                            MenuItems[iMod].transform.position = new Vector3(
                                                                               Screen.width/1.8f + x - itemHeight/2,
                                                                               Screen.height/2 + y - itemHeight/2,
                                                                               0
                                                                            );
                        }
                    }
                }
            }

            //Sort main menu items when sub menu closed.
            else {

                for (int i = 0; i < MenuItems.Count; i++)
                {
                    MenuItems[i].SetActive(true);

                    // calculate the angle between current object and center of radius gt(cos)
                    float x = Mathf.Cos(angle * i * Mathf.Deg2Rad) * Radius;

                    // calculate the angle between current object and center of radius get(sin)
                    float y = Mathf.Sin(angle * i * Mathf.Deg2Rad) * Radius;

                    MenuItems[i].GetComponent<RectTransform>().sizeDelta = new Vector2(itemHeight, itemHeight);

                    var tmpText = MenuItems[i].transform.GetChild(0).GetComponent<Text>();
                    tmpText.fontSize = Mathf.FloorToInt(14 * Screen.width / 890);
                    // Text and sprite are set every frame, which undoes the back-button look and
                    // the sub-item labels left by the sub-menu layout.
                    tmpText.text = ActionTextList[i];

                    MenuItems[i].GetComponent<Image>().sprite = ButtonImage;

                    //set all items position
                    MenuItems[i].transform.position = new Vector3(
                                                                   Screen.width/1.8f + x - itemHeight/2,
                                                                   Screen.height/2 + y - itemHeight/2,
                                                                   0
                                                                );
                }
            }
        }

        //Hide all menu items when menu closed.
        else {
            for (int i = 0; i < MenuItems.Count; i++)
            {
                MenuItems[i].SetActive(false);
            }
        }

        // The right mouse button clears any selection before toggling, so the menu always reopens
        // on the main ring.
        if (Input.GetKeyDown(KeyCode.Mouse1))
        {
            selectedMenu = -1;
            SubMenuOpen = false;
            ToggleMenu();
        }
    }


    private void OnGUI()
    {
        Transform phone = PhoneObject.transform.Find("phone");

        // The screen's ratio: a 1920x1080 screen gives aspect 1.78.
        float aspect = (float)Screen.width / Screen.height;
        // With a screen 1080 pixels tall, the finger is 432 pixels tall and about 768 wide.
        float height = Screen.height / 2.5f;
        // GUI y grows downward while Input.mousePosition y grows upward, so the rect flips y. It
        // then starts a tenth of its size left of and above the pointer.
        float width = height * aspect;

        // Draw the finger texture at the mouse position.
        GUI.DrawTexture(new Rect(
                                    Input.mousePosition.x - width/10,
                                    Screen.height - Input.mousePosition.y - height/10,
                                    width,
                                    height
                                 ), Finger);
    }

    public void ToggleMenu()
    {
        // This only flips the flag; Update shows or hides the buttons on its next run.
        MenuOpen = !MenuOpen;
    }
}
