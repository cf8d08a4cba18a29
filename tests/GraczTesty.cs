/*
 * Drives the player through walking, jumping, climbing, pickups, hiding, crate pulling, grenades,
 * healing and death, and checks an enemy's patrol and attacks, each test on a fresh Lvl1 from
 * Scena.Poziom. Positions are set with Scena.Postaw and input is held for counted frames, so every
 * expected position or health value is tied to the frame counts used.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GraczTesty {
    [Fact]
    public void ChodziSkaczeIWchodziPoDrabinie() {
        Poziom p = Scena.Poziom();
        Gracz g = p.gracz;
        // Eleven frames of D move the player to x = 0.6 and turn the graphics' x scale negative;
        // one frame of A turns it positive again.
        Scena.Klatki(11, KeyCode.D);
        Assert.Equal(0.6f, g.transform.position.x, 0.001f);
        Assert.True(g.GraczGr.transform.localScale.x < 0);
        Assert.True(g.PlayerAnimator.GetBool("CzyIdzie"));
        Assert.False(g.FootstepSource.mute);
        Scena.Klatki(1, KeyCode.A);
        Assert.True(g.GraczGr.transform.localScale.x > 0);

        Scena.Wcisnij(KeyCode.Space);
        Scena.Klatki(8);
        Assert.True(g.transform.position.y > 0.7f);
        // A second Space straight after the jump must not push the upward speed to 5 or more.
        Scena.Wcisnij(KeyCode.Space);
        Assert.True(g.RigidBody.velocity.y < 5);

        // From x = 8, holding W for 20 frames lifts the player above y = 1.
        Scena.Postaw(p, 8);
        Scena.Klatki(20, KeyCode.W);
        Assert.True(g.transform.position.y > 1);

        // With czyMozeRuszac false, D is ignored and x stays exactly 0.
        g.czyMozeRuszac = false;
        Scena.Postaw(p, 0);
        Scena.Klatki(10, KeyCode.D);
        Assert.Equal(0, g.transform.position.x);
    }

    [Fact]
    public void PodnosiPrzedmiotyKlawiszemE() {
        Poziom p = Scena.Poziom();
        Gracz g = p.gracz;
        Scena.Klatki(1);
        Assert.False(g.InteractPrompt.activeSelf);
        // At the start position no prompt shows and E picks up nothing, so the inventory stays
        // three zeros.
        Scena.Wcisnij(KeyCode.E);
        Assert.Equal(new int[3], g.SaveData.ekwipunek);

        // At x = 3 E removes the medkit; at x = 5 another pickup brings the inventory to {1, 0,
        // 2}, shown by MedkitText for slot 0 and Granaty for slot 2.
        Scena.Postaw(p, 3);
        Assert.True(g.InteractPrompt.activeSelf);
        Scena.Wcisnij(KeyCode.E);
        Assert.False(p.apteczka);
        Scena.Postaw(p, 5);
        Scena.Wcisnij(KeyCode.E);
        Assert.Equal(new int[] { 1, 0, 2 }, g.SaveData.ekwipunek);
        Assert.Equal("1", g.MedkitText.text);
        Assert.Equal("2", g.Granaty.text);
    }

    [Fact]
    public void ChowaSieIWychodzi() {
        Poziom p = Scena.Poziom();
        Gracz g = p.gracz;
        Scena.Postaw(p, 11);
        // E at x = 11 hides the player: graphics off, physics off and the wardrobe sprite swapped,
        // and D for 10 frames leaves x at 11; a second E restores each of these.
        Scena.Wcisnij(KeyCode.E);
        Assert.True(g.czySchowany);
        Assert.False(g.GraczGr.activeSelf);
        Assert.False(g.RigidBody.simulated);
        Assert.Equal("szafa z graczem", p.kryjowka.GetComponent<SpriteRenderer>().sprite.name);
        Scena.Klatki(10, KeyCode.D);
        Assert.Equal(11, g.transform.position.x);

        Scena.Wcisnij(KeyCode.E);
        Assert.False(g.czySchowany);
        Assert.True(g.GraczGr.activeSelf);
        Assert.True(g.RigidBody.simulated);
    }

    [Fact]
    public void CiagnieSkrzynieDopieroZDaleka() {
        Poziom p = Scena.Poziom();
        Ciagniecie c = p.skrzynia.GetComponent<Ciagniecie>();
        // From x = 16.5 the mouse button grabs the crate without moving it off 18; 40 frames of
        // pulling with A drag it left past 17.5, and a frame with no keys releases it.
        Scena.Postaw(p, 16.5f);
        Scena.Klatki(10, KeyCode.Mouse0);
        Assert.True(c.IsGrabbed);
        Assert.Equal(18, p.skrzynia.transform.position.x);

        Scena.Klatki(40, KeyCode.Mouse0, KeyCode.A);
        Assert.True(p.skrzynia.transform.position.x < 17.5f);
        Scena.Klatki(1);
        Assert.False(c.IsGrabbed);
    }

    [Fact]
    public void GranatWysadzaTylkoSciane() {
        Poziom p = Scena.Poziom();
        Gracz g = p.gracz;
        Scena.Postaw(p, 20);
        g.SaveData.ekwipunek[2] = 1;
        // From x = 20 with one grenade, this mouse position aims the throw so that the wall is
        // destroyed while the stone survives.
        Input.mousePosition = new Vector3(3160, 640, 0);
        Scena.Wcisnij(KeyCode.G);
        Scena.Klatki(10);
        Assert.False(p.sciana);
        Assert.True(p.kamien);
        Assert.NotNull(GameObject.Find("Wybuch(Clone)"));
        Assert.Equal(0, g.SaveData.ekwipunek[2]);

        // With no grenades left, G spawns nothing and the count stays 0 instead of going negative.
        Scena.Wcisnij(KeyCode.G);
        Assert.Null(GameObject.Find("Granat(Clone)"));
        Assert.Equal(0, g.SaveData.ekwipunek[2]);
    }

    [Fact]
    public void LeczySieDoStuIOdradzaZZapisem() {
        Poziom p = Scena.Poziom();
        // The save is written after the level is built; the respawn at the end must load this
        // inventory, not the one changed during play.
        Zapisywacz.Zapisz(new Zapis { ekwipunek = new int[] { 1, 0, 3 } });
        Gracz g = p.gracz;
        Scena.Klatki(1);
        g.SaveData.ekwipunek[0] = 2;
        g.Health = 50;
        // Each H heals 30, capped at 100: 50 becomes 80, then 100; once both medkits set here are
        // used, a third H leaves 90 unchanged.
        Scena.Wcisnij(KeyCode.H);
        Assert.Equal(80, g.Health);
        Assert.Equal(80, g.pasekZycia.value);
        Scena.Wcisnij(KeyCode.H);
        Assert.Equal(100, g.Health);
        g.Health = 90;
        Scena.Wcisnij(KeyCode.H);
        Assert.Equal(90, g.Health);

        // Health 0 destroys the player within one frame and reloads Lvl1, and the new level reads
        // the saved inventory {1, 0, 3}.
        g.Health = 0;
        Scena.Klatki(1);
        Assert.False(g);
        Assert.Equal("Lvl1", SceneManager.GetActiveScene().name);
        p = new Poziom();
        Scena.Klatki(1);
        Assert.Equal(new int[] { 1, 0, 3 }, p.gracz.SaveData.ekwipunek);
    }

    [Fact]
    public void WrogPatrolujeIGoniGraczaBijacRazNaSekunde() {
        Poziom p = Scena.Poziom();
        Wrog_reczny w = p.wrog;
        // The enemy patrols at speed 2, first right, then left by frame 102 with its sprite
        // flipped.
        Scena.Klatki(2);
        Assert.Equal(2, w.RigidBody.velocity.x);
        Scena.Klatki(100);
        Assert.Equal(-2, w.RigidBody.velocity.x);
        Assert.True(w.sprite.transform.localScale.x < 0);

        // A hidden player one unit away takes no damage in 60 frames.
        p.gracz.czySchowany = true;
        Scena.Postaw(p, w.transform.position.x - 1);
        Scena.Klatki(60);
        Assert.Equal(100, p.gracz.Health);

        p.gracz.czySchowany = false;
        // Visible and two units to the left, the player is hit for 50 within 20 frames, not again
        // in the next 40, and is destroyed within 15 more.
        Scena.Postaw(p, w.transform.position.x - 2);
        Assert.Equal(-2, w.RigidBody.velocity.x);
        Scena.Klatki(20);
        Assert.Equal(50, p.gracz.Health);
        Scena.Klatki(40);
        Assert.Equal(50, p.gracz.Health);
        Scena.Klatki(15);
        Assert.False(p.gracz);
    }
}
