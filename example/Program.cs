// The game's start. It does Unity's part for one level: builds the level in code as its scene would,
// reads lines of keys and frame counts from standard input, runs the frames through the Unity stand-in
// and prints what a player would see.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

/// <summary>
/// One level, made as its scene would make it. Layers: 3 the player, 8 the ground, 9 ladders.
/// </summary>
public class Poziom {
    /// <summary>
    /// Every object made through Obiekt goes here, hidden ones included. Opis takes out those that
    /// have left the scene (the Object bool operator reports them as false), so each one is named
    /// only once.
    /// </summary>
    List<GameObject> obiekty = new List<GameObject>();
    public Gracz gracz;
    public GameObject apteczka, paczkaGranatow, kryjowka, skrzynia, sciana, kamien, melvonix, znajdzka, nagroda, drzwi;
    public Wrog_reczny wrog;
    public Rozmowa rozmowa;
    public Button przycisk1, przycisk2;
    public Tilemap dach;
    public Esc esc;

    /// <summary>
    /// Runs from Main's sceneLoaded handler, after the engine has cleared the previous scene's
    /// objects. The level runs left to right along x, from the player at 0 to the Wrog_reczny at
    /// 48.
    /// </summary>
    public Poziom() {
        Obiekt("Kamera", 0, 0).AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        // The ground is 80 wide and centred on x 25, so it spans x -15 to 65 with its top at y
        // -0.5. A 1-unit box at y 0 rests exactly on it, and the 0.001 margin in Overlaps keeps
        // that contact from counting as an overlap.
        Obiekt("Ziemia", 25, -1, 80, 1).layer = 8;

        GameObject g = Obiekt("Gracz", 0, 0, 1, 1);
        g.tag = "Player";
        g.layer = 3;
        gracz = g.AddComponent<Gracz>();
        gracz.RigidBody = g.AddComponent<Rigidbody2D>();
        gracz.jump = 300;
        // Layer masks are bit sets, tested as mask & (1 << layer): 1 << 8 is 256 and selects only
        // the ground's layer 8, while 1 << 9 is 512 and selects only the ladder's layer 9.
        gracz.LayermaskSkoku = 1 << 8;
        gracz.Drabiny = 1 << 9;
        // As a child of the player it leaves the scene with the player, and through
        // activeInHierarchy it is inactive whenever the player is.
        gracz.GraczGr = Obiekt("GraczGr", 0, 0);
        gracz.GraczGr.transform.SetParent(g.transform);
        // Objects made by Ukryty start inactive, and Engine.All skips them. So their components
        // get no Start or Update, and their colliders take no part in physics, until something
        // calls SetActive(true).
        gracz.InteractPrompt = Ukryty("InteractPrompt");
        gracz.GrabPrompt = Ukryty("GrabPrompt");
        gracz.predkoscE = 10;
        gracz.pasekZycia = Obiekt("PasekZycia", 0, 0).AddComponent<Slider>();
        gracz.MedkitText = Obiekt("MedkitText", 0, 0).AddComponent<Text>();
        gracz.Granaty = Obiekt("Granaty", 0, 0).AddComponent<Text>();
        gracz.PlayerAnimator = g.AddComponent<Animator>();
        gracz.FootstepSource = g.AddComponent<AudioSource>();
        // The grenade object is kept hidden, so its Granat gets no Start or Update and its
        // rigidbody does not fall.
        GameObject granat = Ukryty("Granat");
        granat.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
        Granat gr = granat.AddComponent<Granat>();
        gr.RigidBody = granat.AddComponent<Rigidbody2D>();
        gr.wybuch = Ukryty("Wybuch");
        gracz.granat = granat;
        gracz.throwForce = 400;
        gracz.doPokazania = new GameObject[] { Ukryty("EkranStrony") };
        gracz.strony = new GameObject[] { Ukryty("Strona1"), Ukryty("Strona2"), Ukryty("Strona3") };
        // There are six hidden objects, Znajdzka0 to Znajdzka5. The one placed in the level at x
        // 34 has id 2.
        gracz.znajdzki = new GameObject[6];
        for(int i1 = 0; i1 < 6; i1++) {
            gracz.znajdzki[i1] = Ukryty("Znajdzka" + i1);
        }

        // Opis prints SaveData.ekwipunek[0] and [2], the same numbers as the ids given here: the
        // medkit at x 3 has id 0 and count 1, and the grenade pack at x 5 has id 2 and count 2.
        apteczka = Przedmiot("Apteczka", 3, 0, 1);
        paczkaGranatow = Przedmiot("PaczkaGranatow", 5, 2, 2);
        // This 6-high trigger centred on y 2.5 spans y -0.5 to 5.5, rising from the ground's top.
        // As a trigger it blocks nothing and is found only through the 1 << 9 mask.
        Obiekt("Drabina", 8, 2.5f, 1, 6, true).layer = 9;

        kryjowka = Obiekt("Kryjowka", 11, 0, 1, 1, true);
        kryjowka.AddComponent<Interakcja>();
        Chowacz ch = kryjowka.AddComponent<Chowacz>();
        ch.Renderer = kryjowka.AddComponent<SpriteRenderer>();
        ch.HideSprites = new Sprite[] { new Sprite { name = "szafa" }, new Sprite { name = "szafa z graczem" } };
        // The roof trigger spans x 9.5 to 13.5 and y -0.5 to 2.5, so it covers the hiding place at
        // x 11. Its Tilemap is also kept in dach.
        OdkrywaczP o = Obiekt("Dach", 11.5f, 1, 4, 3, true).AddComponent<OdkrywaczP>();
        o.Tilemap = dach = o.gameObject.AddComponent<Tilemap>();
        o.Player = gracz;
        nagroda = Ukryty("Nagroda");
        Obiekt("Pojawiacz", 15, 1, 1, 3, true).AddComponent<Pojawiacz>().doOdkrycia = nagroda;

        skrzynia = Obiekt("Skrzynia", 18, 0, 1, 1);
        Ciagniecie c = skrzynia.AddComponent<Ciagniecie>();
        c.RigidBody = skrzynia.AddComponent<Rigidbody2D>();
        c.speed = 2;
        // The wall is solid, 3 high and centred on y 1, so it spans y -0.5 to 2.5. A 1-unit player
        // walking right on the ground with nothing in between stops at x 21, since the edge is 22
        // - (1 + 1) / 2.
        sciana = Obiekt("Sciana", 22, 1, 1, 3);
        sciana.tag = "Wysadzalne";
        kamien = Obiekt("Kamien", 23, 0, 1, 1);

        GameObject npc = Obiekt("Npc", 28, 0, 1, 1, true);
        npc.AddComponent<Interakcja>();
        rozmowa = npc.AddComponent<Rozmowa>();
        rozmowa.Player = gracz;
        rozmowa.TextBubble = Ukryty("TextBubble");
        rozmowa.tekstBO = rozmowa.TextBubble.AddComponent<Text>();
        rozmowa.OptionBubble = Ukryty("OptionBubble");
        rozmowa.tekst = rozmowa.OptionBubble.AddComponent<Text>();
        rozmowa.ButtonObject1 = Ukryty("ButtonObject1");
        rozmowa.ButtonObject2 = Ukryty("ButtonObject2");
        // The chained assignments give Rozmowa and Poziom the same Button, so the click that Main
        // makes for 1 or 2 reaches the listener set up in Przycisk.
        rozmowa.OptionButton1 = przycisk1 = Przycisk("OptionButton1", rozmowa.ButtonObject1);
        rozmowa.OptionButton2 = przycisk2 = Przycisk("OptionButton2", rozmowa.ButtonObject2);
        // The talk runs from StartBubble to pytanie, whose first option leads to przepusc and
        // second to odejdz. Both of those end it, each with its own Kod.
        Dymek przepusc = new Dymek { tekst = "Dobrze, przechodź.", czyToDymekKoncowy = true, Kod = "przepusc" };
        Dymek odejdz = new Dymek { tekst = "Jak chcesz, idę sobie.", czyToDymekKoncowy = true, Kod = "odejdz" };
        Dymek pytanie = new Dymek { tekst = "Czego chcesz?", czyDymekMaOpcje = true, no1 = "Przepuść mnie", no2 = "Odejdź", NextBubbleFirst = przepusc, NextBubbleSecond = odejdz };
        rozmowa.StartBubble = new Dymek { tekst = "Stój! Kto idzie?", NextBubbleFirst = pytanie };
        npcOdejdz n = npc.AddComponent<npcOdejdz>();
        n.Dialogue = rozmowa;
        n.predkosc = 2;
        n.czasTrwania = 3;
        melvonix = Obiekt("Melvonix", 31, 1, 1, 3);
        melvonix.AddComponent<PanMelvonix>().Conversation = rozmowa;

        znajdzka = Obiekt("Znajdzka", 34, 0, 1, 1, true);
        znajdzka.AddComponent<Interakcja>();
        Znajdzka z = znajdzka.AddComponent<Znajdzka>();
        z.id = 2;
        z.CollectedPanel = Ukryty("CollectedPanel");
        z.CollectedPanel.AddComponent<Text>().text = "Znalazłeś stronę!";
        z.CollectedPanel.AddComponent<PokazywaczTekstuOZnajdzce>();
        Obiekt("Balon", 36, 1).AddComponent<RisingObject>().Speed = 0.5f;

        drzwi = Obiekt("Drzwi", 40, 0.5f, 1, 2, true);
        drzwi.AddComponent<Interakcja>();
        ZaladujLvl zl = drzwi.AddComponent<ZaladujLvl>();
        zl.gracz = gracz;
        zl.LevelName = "Lvl2";
        zl.przyInterakcji = true;

        // A mask of 1 << 3 selects layer 3, the player's layer set above. The patrol bounds 45 and
        // 51 lie on either side of the enemy's start at 48.
        wrog = Obiekt("Wrog", 48, 0, 1, 1).AddComponent<Wrog_reczny>();
        wrog.RigidBody = wrog.gameObject.AddComponent<Rigidbody2D>();
        wrog.sprite = Obiekt("WrogGr", 48, 0);
        wrog.speed = 2;
        wrog.gracz = 1 << 3;
        wrog.czyPatroluje = true;
        wrog.PatrolStartX = 45;
        wrog.PatrolEndX = 51;

        esc = Obiekt("Esc", 0, 0).AddComponent<Esc>();
        esc.escMenu = Ukryty("EscMenu");
        esc.SecondaryMenu = Ukryty("Ustawienia");
    }

    /// <summary>
    /// A width of 0, the default, gives no collider at all, and h is read only when w is positive.
    /// </summary>
    GameObject Obiekt(string nazwa, float x, float y, float w = 0, float h = 0, bool wyzwalacz = false) {
        GameObject g = new GameObject(nazwa);
        g.transform.position = new Vector3(x, y, 0);
        if(w > 0) {
            BoxCollider2D c = g.AddComponent<BoxCollider2D>();
            c.size = new Vector2(w, h);
            c.isTrigger = wyzwalacz;
        }
        obiekty.Add(g);
        return g;
    }

    GameObject Ukryty(string nazwa) {
        GameObject g = Obiekt(nazwa, 0, 0);
        g.SetActive(false);
        return g;
    }

    GameObject Przedmiot(string nazwa, float x, int id, int ilosc) {
        GameObject g = Obiekt(nazwa, x, 0, 1, 1, true);
        g.AddComponent<Interakcja>();
        DodajPrzedmiot d = g.AddComponent<DodajPrzedmiot>();
        d.id = id;
        d.ilosc = ilosc;
        return g;
    }

    /// <summary>
    /// An option button whose onClick sets its ButtonObject active, as the scene wires it.
    /// </summary>
    Button Przycisk(string nazwa, GameObject buttonObject) {
        // The button's own object stays active and holds the Text that Opis reads as the option's
        // label. The listener only activates the hidden ButtonObject.
        GameObject g = Obiekt(nazwa, 0, 0);
        g.AddComponent<Text>();
        Button b = g.AddComponent<Button>();
        b.onClick.AddListener(() => buttonObject.SetActive(true));
        return b;
    }

    /// <summary>
    /// One line of what the player sees; the objects that left the scene since the last call are named.
    /// </summary>
    public string Opis() {
        // When the option bubble is active, its line replaces the text bubble's: the question's
        // text, then the two button labels after [1] and [2].
        string tekst = rozmowa.TextBubble.activeSelf ? rozmowa.tekstBO.text : "";
        if(rozmowa.OptionBubble.activeSelf) {
            tekst = rozmowa.tekst.text + " [1] " + przycisk1.GetComponent<Text>().text + " [2] " + przycisk2.GetComponent<Text>().text;
        }
        // FindAll must come before RemoveAll. Once removed, a destroyed object could no longer be
        // named, and an object left in the list would be named again on every call.
        List<GameObject> odeszly = obiekty.FindAll(o => !o);
        obiekty.RemoveAll(o => !o);
        // A line starts like "Lvl1 x=0.00 y=0.00", then gives Health and the medkit and grenade
        // counts. The other parts appear only while they hold: schowany, the crate's x while the
        // crate exists, menu, the bubble text and the objects gone.
        return SceneManager.GetActiveScene().name + " x=" + Liczba(gracz.transform.position.x) + " y=" + Liczba(gracz.transform.position.y)
            + " Health=" + gracz.Health + " apteczki=" + gracz.SaveData.ekwipunek[0] + " granaty=" + gracz.SaveData.ekwipunek[2]
            + (gracz.czySchowany ? " schowany" : "") + (skrzynia ? " skrzynia x=" + Liczba(skrzynia.transform.position.x) : "")
            + (esc.escMenu.activeSelf ? " menu" : "") + (tekst != "" ? " dymek: \"" + tekst + "\"" : "")
            + (odeszly.Count != 0 ? " odeszły: " + string.Join(", ", odeszly.ConvertAll(o => o.name)) : "");
    }

    /// <summary>
    /// Prints two decimals in the invariant culture, so -0.5 comes out as -0.50 with a dot whatever
    /// the system's locale.
    /// </summary>
    static string Liczba(float f) => f.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
}

public static class Program {
    static Poziom poziom;

    public static void Main() {
        // Application.quitting sets this flag. The loop tests it before each line and each frame,
        // so no further frame runs once quitting is raised.
        bool koniec = false;
        // The handler ignores the scene's name, so every load, whatever the level is called,
        // builds this same layout into poziom.
        SceneManager.sceneLoaded += s => poziom = new Poziom();
        Application.quitting += () => koniec = true;
        // LoadScene only records the name. The load, and with it poziom, comes at the end of the
        // first Frame. The second Frame runs Start and Update on the new objects before the first
        // description is printed.
        SceneManager.LoadScene("Lvl1");
        Engine.Frame();
        Engine.Frame();
        Console.WriteLine(poziom.Opis());
        string linia;
        while(!koniec && (linia = Console.ReadLine()) != null) {
            string[] slowa = linia.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int klatki = 1;
            List<KeyCode> klawisze = new List<KeyCode>();
            // A line of just 1 or 2 clicks an option instead of setting a frame count, and is
            // still followed by one frame with no key held. Inside a longer line, the same number
            // is a frame count.
            if(slowa.Length == 1 && (slowa[0] == "1" || slowa[0] == "2")) {
                // The option buttons can only be clicked while their bubble shows.
                if(poziom.rozmowa.OptionBubble.activeSelf) {
                    (slowa[0] == "1" ? poziom.przycisk1 : poziom.przycisk2).onClick.Invoke();
                }
            } else {
                // Each word is one of: a mouse position as x,y in screen pixels, a frame count
                // (the last one wins), or a key name in any case. Anything else is reported with ?
                // and skipped. For example, "d space 30" holds D and Space for 30 frames.
                foreach(string s in slowa) {
                    string[] xy = s.Split(',');
                    if(xy.Length == 2) {
                        Input.mousePosition = new Vector3(float.Parse(xy[0]), float.Parse(xy[1]), 0);
                    } else if(int.TryParse(s, out int n)) {
                        klatki = n;
                    } else if(Enum.TryParse(s, true, out KeyCode k)) {
                        klawisze.Add(k);
                    } else {
                        Console.WriteLine("? " + s);
                    }
                }
            }
            // The held set takes effect at the next Frame's Input.Step, so GetKeyDown is true only
            // in the first of these frames. With no keys, this releases everything held before.
            Input.Hold(klawisze.ToArray());
            for(int i1 = 0; i1 < klatki && !koniec; i1++) {
                Engine.Frame();
            }
            if(klawisze.Count != 0) {
                // The keys are let go again, which takes one frame more.
                Input.Hold();
                // Without this frame, a key held on two lines in a row would give no GetKeyDown on
                // the second, because Input.Step would find it already held the frame before.
                Engine.Frame();
            }
            Console.WriteLine(poziom.Opis());
        }
    }
}
