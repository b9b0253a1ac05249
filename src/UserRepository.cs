/*
 * Builds a fixed roster of 40 users once, on first access to Instance, each given a name, handle
 * and avatar number drawn at random without repeats. GetUser then returns either the user at a
 * given position or a random one.
 */
using System.Collections.Generic;
using UnityEngine;

public class UserRepository
{
    private static UserRepository _instance;
    /// <summary>
    /// Filled only by the constructor, so it holds 40 users in creation order.
    /// </summary>
    private List<User> m_Users = new List<User>();

    public static UserRepository Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new UserRepository();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The default Index of -1 draws a random user from 0 to 39, as the integer Random.Range
    /// excludes its upper bound; any other value is used directly as a list position.
    /// </summary>
    public User GetUser(int Index = -1)
    {
        if (Index == -1)
        {
            Index = UnityEngine.Random.Range(0, m_Users.Count);
        }

        return this.m_Users[Index];
    }

    private UserRepository()
    {
        // 50 names for 40 users, so 10 go unused on each run.
        List<string> Names = new List<string>()
        {
            "Chevy G.", "Zander", "Darrell", "Alexis Ex", "Elliott", "Jonael", "Maaki Lu", "Milan Alls", "Thatcher", "Miller Ic", "Mina Martin", "Marisa", "Madoka", "Mafalda", "Sabrina", "Sana", "Felicity", "Aysha Axer", "Leonie", "Penelope C.", "Evangel", "Sarah Sadie", "Acelya Ak", "Afra", "Belemir", "Didem Ala", "Dilan Dilan", "Fatma S.N.", "Gonca Gonsa", "Jale", "Kamelya", "Kamile", "Kamuran", "Kevser", "Melike", "Merve", "Meryem", "Mine", "Nigar", "Nihal K.", "Alper", "Aytekin", "Asim", "Cafer Cenk", "Haseki", "Hilmi Go", "Ecmel", "EfeliBey", "Esed", "Gazi Abi"
        };

        // Exactly 40 handles, so every one is assigned and the loop below runs no more times than
        // there are handles.
        List<string> Handles = new List<string>() {
            "@scintilla","@astropy","@gossame","@desuetu","@jon","@sirSC","@golden","@sharpie","@gang","@chess","@project","@give","@bare","@boggle","@chummy","@nibble","@ruff","@wrecking","@glide","@minnesota","@utility","@partake","@magnum","@handiness","@Tornado",
            "@Acimasiz",
            "@DeliFirarda",
            "@Kabus",
            "@YuksekGerilm",
            "@cC_TURK_Cc",
            "@dehset",
            "@turkbeyii",
            "@kitapcumleleri",
            "@yorgun1adam",
            "@suskun",
            "@geveze",
            "@kirpikuclari",
            "@delibirhatun",
            "@lahmacunkafa",
            "@laaps"
        };

        List<int> RandomAvatars = new List<int>();
        // Avatar numbers 0 to 42; three stay unused.
        for (int i = 0; i < 43; i++)
        {
            RandomAvatars.Add(i);
        }

        for (int i = 0; i < 40; i++)
        {
            User tmpUser = new User();
            // Removing each drawn entry keeps names, handles and avatars distinct across users.
            int index = UnityEngine.Random.Range(0, Names.Count);
            tmpUser.Username = Names[index];
            Names.RemoveAt(index);

            index = UnityEngine.Random.Range(0, Handles.Count);
            tmpUser.Handle = Handles[index];
            Handles.RemoveAt(index);

            index = UnityEngine.Random.Range(0, RandomAvatars.Count);
            tmpUser.Avatar = RandomAvatars[index];
            RandomAvatars.RemoveAt(index);

            m_Users.Add(tmpUser);
        }
    }
}
