/*
 * Checks the story side of a level: the guard dialogue and its option codes, an NPC walking off,
 * level changes that carry the save forward, collectible pages and the gallery, the roof and
 * reward around the crate, and a rising object. Each test begins from Scena.Pusta or Scena.Poziom,
 * so it gets a freshly loaded Lvl1 and an empty temporary save folder. It then drives the game
 * through Scena's frame and key helpers and inspects the objects held by Poziom.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FabulaTesty {
    /// <summary>
    /// Runs one whole conversation with the NPC in the same order the dialogue test checks step by
    /// step: stand at x = 27, E opens it, Enter reaches the option bubble, the given button is
    /// clicked, one frame lets the reply show, and a last Enter closes it.
    /// </summary>
    static void Rozmawiaj(Poziom p, Button opcja) {
        Scena.Postaw(p, 27);
        Scena.Wcisnij(KeyCode.E);
        Scena.Wcisnij(KeyCode.Return);
        opcja.onClick.Invoke();
        Scena.Klatki(1);
        Scena.Wcisnij(KeyCode.Return);
    }

    [Fact]
    public void RozmowaPrzepuszczaPoKodzie() {
        Poziom p = Scena.Poziom();
        Rozmowa r = p.rozmowa;
        // Enter pressed before any conversation has started must not log an exception, so stderr
        // is captured only around that press and restored before the asserts run.
        StringWriter bledy = new StringWriter();
        TextWriter stderr = Console.Error;
        Console.SetError(bledy);
        Scena.Wcisnij(KeyCode.Return);
        Console.SetError(stderr);
        Assert.DoesNotContain("Exception", bledy.ToString());
        Scena.Postaw(p, 27);
        Scena.Wcisnij(KeyCode.E);
        Assert.False(p.gracz.czyMozeRuszac);
        Assert.True(r.TextBubble.activeSelf);
        Assert.Equal("Stój! Kto idzie?", r.tekstBO.text);
        Scena.Wcisnij(KeyCode.Return);
        Assert.True(r.OptionBubble.activeSelf);
        Assert.Equal("Czego chcesz?", r.tekst.text);
        Assert.Equal("Przepuść mnie", p.przycisk1.GetComponent<Text>().text);
        // A second Enter on the option bubble must not skip it; only a button click moves the
        // dialogue on.
        Scena.Wcisnij(KeyCode.Return);
        Assert.True(r.OptionBubble.activeSelf);

        p.przycisk1.onClick.Invoke();
        Scena.Klatki(1);
        Assert.Equal("Dobrze, przechodź.", r.tekstBO.text);
        // melvonix is true while the reply to this choice is on screen and false again once the
        // dialogue has closed.
        Assert.True(p.melvonix);
        Scena.Wcisnij(KeyCode.Return);
        Assert.False(r.TextBubble.activeSelf || r.OptionBubble.activeSelf);
        Assert.True(p.gracz.czyMozeRuszac);
        // The chosen option's code stays in obecnyKod after the dialogue ends, which is how the
        // other tests read which choice was taken.
        Assert.Equal("przepusc", r.obecnyKod);
        Assert.False(p.melvonix);
        // Another dialogue holds the player; Enter there leaves this finished one alone.
        p.gracz.czyMozeRuszac = false;
        Scena.Wcisnij(KeyCode.Return);
        Assert.False(p.gracz.czyMozeRuszac);
    }

    [Fact]
    public void NpcOdchodziIZnika() {
        Poziom p = Scena.Poziom();
        // przycisk2 is the option whose code is odejdz.
        Rozmawiaj(p, p.przycisk2);
        Assert.Equal("odejdz", p.rozmowa.obecnyKod);
        Scena.Klatki(100);
        // After 100 frames the NPC has moved right from x = 28 by 2 * 2.04, so it is expected at
        // 32.08, within 0.01.
        Assert.Equal(28 + 2 * 2.04f, p.rozmowa.transform.position.x, 0.01f);
        Scena.Klatki(50);
        // Fifty frames later the NPC object is destroyed, and a destroyed Unity object converts to
        // false.
        Assert.False(p.rozmowa);
    }

    [Theory]
    [InlineData("drzwi")]
    [InlineData("chwila")]
    [InlineData("load")]
    public void ZaladujLvlZapisujeIPrzechodziDalej(string wyzwalacz) {
        Scena.Pusta();
        Zapis z = new Zapis { obecnyLvl = 2 };
        z.znajdzki[4] = true;
        Zapisywacz.Zapisz(z);
        Poziom p = new Poziom();
        Scena.Klatki(1);
        // Set after the first frame, so the value comes from play rather than from the loaded
        // save; the last assert shows that it reaches the file.
        p.gracz.SaveData.ekwipunek[2] = 3;
        if(wyzwalacz == "drzwi") {
            Scena.Postaw(p, 40);
            Scena.Wcisnij(KeyCode.E);
        } else {
            ZaladujLvl zl = p.rozmowa.gameObject.AddComponent<ZaladujLvl>();
            zl.gracz = p.gracz;
            zl.LevelName = "Lvl2";
            // Both flags are true only for chwila; for load both are false, and the scene is
            // expected to change as soon as the dialogue ends.
            zl.uruchomPoChwili = zl.przyInterakcji = wyzwalacz == "chwila";
            zl.poJakiejChwili = 1;
            // The bubble two steps after StartBubble along NextBubbleFirst gets the code load, and
            // Rozmawiaj with przycisk1 is expected to pass through it.
            p.rozmowa.StartBubble.NextBubbleFirst.NextBubbleFirst.Kod = "load";
            Rozmawiaj(p, p.przycisk1);
            // Right after the dialogue only the load route has switched scene; the delayed route
            // is still in Lvl1 until the 50 frames below have run.
            Assert.Equal(wyzwalacz == "load" ? "Lvl2" : "Lvl1", SceneManager.GetActiveScene().name);
            Scena.Klatki(50);
        }
        Assert.Equal("Lvl2", SceneManager.GetActiveScene().name);
        z = Zapisywacz.Wczytaj();
        Assert.Equal(3, z.obecnyLvl);
        Assert.True(z.znajdzki[4]);
        Assert.Equal(3, z.ekwipunek[2]);
    }

    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    public void ZnajdzkaPokazujeStroneIZostajeZebrana(int id) {
        Poziom p = Scena.Poziom();
        Znajdzka z = p.znajdzka.GetComponent<Znajdzka>();
        z.id = id;
        Scena.Postaw(p, 34);
        Scena.Wcisnij(KeyCode.E);
        // Picking up writes the page straight into the save file, not only into memory.
        Assert.True(Zapisywacz.Wczytaj().znajdzki[id]);
        Assert.False(p.znajdzka);
        Assert.True(p.gracz.doPokazania[0].activeSelf);
        // For both ids only the middle entry of strony is shown, while the znajdzki entry checked
        // follows id.
        Assert.Equal(new bool[] { false, true, false }, System.Array.ConvertAll(p.gracz.strony, s => s.activeSelf));
        Assert.True(p.gracz.znajdzki[id].activeSelf);
        Assert.True(z.CollectedPanel.activeSelf);
        // CollectedPanel is still up 148 frames after the pickup and hidden two frames later.
        Scena.Klatki(148);
        Assert.True(z.CollectedPanel.activeSelf);
        Scena.Klatki(2);
        Assert.False(z.CollectedPanel.activeSelf);

        // Reloading Lvl1 and giving the new pickup the same id checks that a page already saved
        // removes itself within two frames.
        SceneManager.LoadScene("Lvl1");
        Scena.Klatki(1);
        p = new Poziom();
        p.znajdzka.GetComponent<Znajdzka>().id = id;
        Scena.Klatki(2);
        Assert.False(p.znajdzka);
    }

    [Fact]
    public void GaleriaPokazujeTylkoZebraneStrony() {
        Scena.Pusta();
        Zapis z = new Zapis();
        z.znajdzki[1] = true;
        Zapisywacz.Zapisz(z);
        // Two gallery entries, ids 0 and 1, are created against a save where only page 1 is
        // collected; after one frame only entry 1 stays active.
        OdkrywaczZnajdziek[] strony = new OdkrywaczZnajdziek[2];
        for(int i1 = 0; i1 < 2; i1++) {
            strony[i1] = new GameObject("Strona" + i1).AddComponent<OdkrywaczZnajdziek>();
            strony[i1].id = i1;
        }
        Scena.Klatki(1);
        Assert.False(strony[0].gameObject.activeSelf);
        Assert.True(strony[1].gameObject.activeSelf);
    }

    [Fact]
    public void DachZnikaNadGraczemANagrodaSiePojawia() {
        Poziom p = Scena.Poziom();
        // The crate position drives the reward: at x = 12 the roof stays opaque, at 15 the reward
        // stays hidden, and with the crate at 18 the player standing at 15 makes it appear.
        p.skrzynia.transform.position = new Vector3(12, 0, 0);
        Scena.Klatki(12);
        Assert.Equal(1, p.dach.color.a);
        p.skrzynia.transform.position = new Vector3(15, 0, 0);
        Scena.Klatki(2);
        Assert.False(p.nagroda.activeSelf);
        p.skrzynia.transform.position = new Vector3(18, 0, 0);
        Scena.Postaw(p, 15);
        Assert.True(p.nagroda.activeSelf);

        // At x = 11, the hiding spot in GraczTesty, the roof fades to alpha 0 and stays clear
        // while hidden; the second E and a move to x = 0 bring it back to 1.
        Scena.Postaw(p, 11);
        Scena.Klatki(10);
        Assert.Equal(0, p.dach.color.a);
        Scena.Wcisnij(KeyCode.E);
        Scena.Klatki(20);
        Assert.Equal(0, p.dach.color.a);
        Scena.Wcisnij(KeyCode.E);
        Scena.Postaw(p, 0);
        Scena.Klatki(10);
        Assert.Equal(1, p.dach.color.a);
    }

    [Fact]
    public void BalonSieWznosi() {
        Scena.Pusta();
        // With Speed 3 the object is expected at y = 3 after 50 frames, within 0.001.
        RisingObject r = new GameObject("Balon").AddComponent<RisingObject>();
        r.Speed = 3;
        Scena.Klatki(50);
        Assert.Equal(3, r.transform.position.y, 0.001f);
    }
}
