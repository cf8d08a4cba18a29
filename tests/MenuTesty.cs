/*
 * Tests the menu-side scripts: the quiz and its best score, continuing from a save, quitting and
 * loading a level by name, the save file round trip and its fallback, volume, the Escape menu and
 * the save tools. Each test starts from Scena.Pusta, so anything written through Zapisywacz goes
 * to a fresh temporary folder. The quiz helper builds its interface from bare GameObjects rather
 * than a scene, and its answer buttons are wired only to their matching bubbles.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTesty {
    /// <summary>
    /// Builds the quiz scene with six questions, answers the first dobrych right and the rest wrong,
    /// and returns the end text before pressing Enter on it.
    /// </summary>
    static string Quiz(int dobrych) {
        QuizSkrypt q = new GameObject("Quiz").AddComponent<QuizSkrypt>();
        q.dymekZO = new GameObject("dymekZO");
        q.tekst = q.dymekZO.AddComponent<Text>();
        GameObject[] dymki = new GameObject[4];
        Button[] przyciski = new Button[4];
        for(int i1 = 0; i1 < 4; i1++) {
            GameObject d = dymki[i1] = new GameObject("OptionBubble" + (i1 + 1));
            d.SetActive(false);
            GameObject b = new GameObject("OptionButton" + (i1 + 1));
            b.AddComponent<Text>();
            przyciski[i1] = b.AddComponent<Button>();
            // Clicking button i activates bubble i, the only link between the two here.
            przyciski[i1].onClick.AddListener(() => d.SetActive(true));
        }
        (q.OptionBubble1, q.OptionBubble2, q.OptionBubble3, q.OptionBubble4) = (dymki[0], dymki[1], dymki[2], dymki[3]);
        (q.OptionButton1, q.OptionButton2, q.OptionButton3, q.OptionButton4) = (przyciski[0], przyciski[1], przyciski[2], przyciski[3]);
        // The chain is built backwards from the end bubble, so after the loop p is question 1 and
        // each question points to the next one.
        Pytanie p = new Pytanie { czyToDymekKoncowy = true };
        for(int n = 6; n >= 1; n--) {
            // Answers are numbered from 1: question 1 wants 2, question 4 wants 1, question 6
            // wants 3.
            p = new Pytanie { tekst = "Pytanie " + n, Option1 = "a", Option2 = "b", Option3 = "c", Option4 = "d", dobraOdpowiedz = 1 + n % 4, NextQuestion = p };
        }
        q.StartQuestion = p;
        Scena.Klatki(1);
        for(int n = 1; n <= 6; n++) {
            Assert.Equal("Pytanie " + n, q.tekst.text);
            // Button n % 4 gives answer 1 + n % 4, the right one, and (n + 1) % 4 gives the next
            // answer, which is wrong; for question 4 the right index is 0 and the wrong one is 1.
            przyciski[n <= dobrych ? n % 4 : (n + 1) % 4].onClick.Invoke();
            Scena.Klatki(1);
        }
        string koniec = q.tekst.text;
        // Enter on the end text leads back to mockupMenu, which the calling test asserts.
        Scena.Wcisnij(KeyCode.Return);
        return koniec;
    }

    /// <summary>
    /// Pairs a BestScoreLabel with a Text and returns what it shows after one frame.
    /// </summary>
    static string NajlepszyWynik() {
        GameObject g = new GameObject("BestScoreLabel");
        Text t = g.AddComponent<Text>();
        g.AddComponent<BestScoreLabel>();
        Scena.Klatki(1);
        return t.text;
    }

    [Fact]
    public void QuizLiczyPunktyIZapisujeNajlepszy() {
        Scena.Pusta();
        // With no quiz played the best score is 0; 4 right raises it to 4, and a later 2 does not
        // replace it.
        Assert.Equal("najlepszy wynik - 0/6pkt", NajlepszyWynik());
        Assert.Contains(" 4/6pkt", Quiz(4));
        Assert.Equal("mockupMenu", SceneManager.GetActiveScene().name);
        Assert.Equal("najlepszy wynik - 4/6pkt", NajlepszyWynik());
        Assert.Contains(" 2/6pkt", Quiz(2));
        Assert.Equal("najlepszy wynik - 4/6pkt", NajlepszyWynik());
    }

    [Theory]
    [InlineData(false, 1, "Intro")]
    [InlineData(false, 3, "Lvl3")]
    [InlineData(true, 3, "TE")]
    public void KontynuujWczytujePoziomZZapisu(bool koniecGry, int lvl, string scena) {
        Scena.Pusta();
        Zapisywacz.Zapisz(new Zapis { czyKoniecGry = koniecGry, obecnyLvl = lvl });
        new GameObject("Menu").AddComponent<LadowaniePoziomu>().WczytajPoziom();
        Scena.Klatki(1);
        Assert.Equal(scena, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WyjdzIWczytajPoNazwie() {
        Scena.Pusta();
        bool wyszedl = false;
        Action a = () => wyszedl = true;
        // Wyjdz is detected through Application.quitting, and the handler is removed straight
        // after so it cannot fire during later tests.
        Application.quitting += a;
        new GameObject("Menu").AddComponent<LadowaniePoziomu>().Wyjdz();
        Application.quitting -= a;
        Assert.True(wyszedl);
        new GameObject("Loader").AddComponent<Loader>().Load("Lvl2");
        Scena.Klatki(1);
        Assert.Equal("Lvl2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ZapisWracaZPliku() {
        Scena.Pusta();
        Zapis z = new Zapis { obecnyLvl = 4, czyMaBron = true };
        z.ekwipunek[0] = 2;
        Zapisywacz.Zapisz(z);
        // The save is JSON text in z.nrhz under persistentDataPath, with obecnyLvl written as a
        // plain number.
        Assert.Contains("\"obecnyLvl\":4", File.ReadAllText(Path.Combine(Application.persistentDataPath, "z.nrhz")));
        z = Zapisywacz.Wczytaj();
        Assert.Equal(4, z.obecnyLvl);
        Assert.True(z.czyMaBron);
        Assert.Equal(2, z.ekwipunek[0]);
    }

    [Theory]
    [InlineData(null)]
    [InlineData("")]
    [InlineData("null")]
    [InlineData("{\"obecnyLvl\":")]
    public void ZlyLubBrakujacyZapisDajeDomyslne(string tresc) {
        Scena.Pusta();
        // For null no file is written, which covers the missing-file case.
        if(tresc != null) File.WriteAllText(Path.Combine(Application.persistentDataPath, "z.nrhz"), tresc);
        Zapis z = Zapisywacz.Wczytaj();
        Assert.Equal(1, z.obecnyLvl);
        Assert.Equal(new int[3], z.ekwipunek);
        Assert.Equal(new bool[6], z.znajdzki);
    }

    [Fact]
    public void GlosnoscZSuwakaIZapisu() {
        Scena.Pusta();
        Glosnosc g = null;
        float db = 1;
        // The first pass starts at 0 dB, moves the slider to 0.5 (expected -40 dB), saves and
        // reloads the menu; the second pass, built in the new scene, must read 0.5 and -40 dB
        // back.
        for(int i1 = 0; i1 < 2; i1++) {
            g = new GameObject("Ustawienia").AddComponent<Glosnosc>();
            g.VolumeSlider = new GameObject("Suwak").AddComponent<Slider>();
            g.AudioMixer = new AudioMixer();
            // SetMasterVolume is tied to the slider here so that setting value applies it at once.
            g.VolumeSlider.onValueChanged.AddListener(v => g.SetMasterVolume());
            Scena.Klatki(1);
            g.AudioMixer.GetFloat("MasterVolume", out db);
            if(i1 == 0) {
                Assert.Equal(0, db);
                g.VolumeSlider.value = 0.5f;
                g.AudioMixer.GetFloat("MasterVolume", out db);
                Assert.Equal(-40, db);
                g.SaveVolume();
                SceneManager.LoadScene("mockupMenu");
            }
        }
        Assert.Equal(0.5f, g.VolumeSlider.value);
        Assert.Equal(-40, db);
    }

    [Fact]
    public void EscapeOtwieraIZamykaMenu() {
        Scena.Pusta();
        Esc e = new GameObject("Esc").AddComponent<Esc>();
        e.escMenu = new GameObject("EscMenu");
        e.SecondaryMenu = new GameObject("Ustawienia");
        e.escMenu.SetActive(false);
        e.SecondaryMenu.SetActive(false);
        // Escape opens escMenu and a second Escape closes it; with only SecondaryMenu open, Escape
        // closes it without opening escMenu.
        Scena.Wcisnij(KeyCode.Escape);
        Assert.True(e.escMenu.activeSelf);
        Assert.False(e.SecondaryMenu.activeSelf);
        Scena.Wcisnij(KeyCode.Escape);
        Assert.False(e.escMenu.activeSelf || e.SecondaryMenu.activeSelf);
        e.SecondaryMenu.SetActive(true);
        Scena.Wcisnij(KeyCode.Escape);
        Assert.False(e.escMenu.activeSelf || e.SecondaryMenu.activeSelf);
    }

    [Fact]
    public void NarzedziaZapisu() {
        Scena.Pusta();
        ZapisywanieWczytywanie zw = new GameObject("Narzedzia").AddComponent<ZapisywanieWczytywanie>();
        zw.gracz = new GameObject("Gracz").AddComponent<Gracz>();
        // A fresh Gracz starts at 100, so 30 damage leaves 70.
        zw.ZadajDMG(30);
        Assert.Equal(70, zw.gracz.Health);

        // Koniec marks the game finished and page 5 found in the save file.
        zw.Koniec();
        Zapis z = Zapisywacz.Wczytaj();
        Assert.True(z.czyKoniecGry);
        Assert.True(z.znajdzki[5]);
        TextWriter blad = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        // TestWczytaj is expected to log a heading line and then each of the six page flags to
        // stderr, one per line; empty lines are dropped before joining.
        zw.TestWczytaj();
        Console.SetError(blad);
        Assert.Equal("Zdobyte:,False,False,False,False,False,True", string.Join(",", log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries)));

        PlayerPrefs.SetInt("quizPkt", 5);
        // Resetuj clears the quiz score in PlayerPrefs and the finished flag in the save.
        zw.Resetuj();
        Assert.Equal(0, PlayerPrefs.GetInt("quizPkt", 0));
        Assert.False(Zapisywacz.Wczytaj().czyKoniecGry);
    }
}
