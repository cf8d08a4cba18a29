/*
 * Drives the player each frame: walking, jumping, ladders, picking interaction and grab targets,
 * grenades, medkits, health and hiding. Movement and the target search run only while both
 * czyMozeRuszac (cleared by Rozmowa during dialogue) and czyMozeRuszac2 (cleared while hidden) are
 * true. Actions are passed on by setting Interakcja.Activated or Ciagniecie.IsGrabbed on the first
 * nearby target, and those scripts react to the flag. SaveData is loaded at Start, its ekwipunek
 * slots 0 and 2 serve as medkits and grenades, and KoniecPoziomu writes it back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Gracz : MonoBehaviour {
    public Rigidbody2D RigidBody;
    
    public float speed = 3f, jump=500f;
    /// <summary>
    /// czyMozeRuszac is set by Rozmowa. czyMozeRuszac2 is rewritten from czySchowany at the end of
    /// every Update.
    /// </summary>
    public bool czyMozeRuszac = true, czyMozeRuszac2 = true;

    public GameObject InteractPrompt, GrabPrompt;
    /// <summary>
    /// Refilled in each frame that allows movement; only the first entry is acted on.
    /// </summary>
    [HideInInspector]
    public List<GameObject> celeWPoluE = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> celeWPoluPPM = new List<GameObject>();
    /// <summary>
    /// Set after a press so the prompt stays hidden until no target is in range.
    /// </summary>
    private bool czyEklik, czyPPMklik;

    public LayerMask LayermaskSkoku;
    public LayerMask Drabiny;

    /// <summary>
    /// Clamped to 0..100 every frame. Reaching 0 reloads the active scene.
    /// </summary>
    public float Health = 100;
    public Slider pasekZycia;

    public Text MedkitText, Granaty;

    public Animator PlayerAnimator;

    public GameObject GraczGr, granat;
    public float throwForce;
    /// <summary>
    /// Rate at which both prompts lerp toward their target.
    /// </summary>
    public float predkoscE;

    /// <summary>
    /// Replaced by the loaded save in Start.
    /// </summary>
    [HideInInspector]
    public Zapis SaveData = new Zapis();

    public AudioSource FootstepSource;

    /// <summary>
    /// Toggled by Chowacz and read by OdkrywaczP and Wrog_reczny.
    /// </summary>
    [HideInInspector]
    public bool czySchowany;

    /// <summary>
    /// These three arrays are read by Znajdzka: strony is indexed by id / 2 and znajdzki by id.
    /// </summary>
    public GameObject[] doPokazania;
    public GameObject[] strony;
    public GameObject[] znajdzki;

    // Start is called before the first frame update
    void Start() {
        RigidBody = RigidBody.GetComponent<Rigidbody2D>();
        SaveData = Zapisywacz.Wczytaj();
        FootstepSource = FootstepSource.GetComponent<AudioSource>();
        FootstepSource.Play();
    }

    // Update is called once per frame
    void Update() {
        // Muted by default each frame and unmuted only while there is horizontal input, so the
        // looping footstep clip plays only while walking.
        FootstepSource.mute = true;
        PlayerAnimator.SetBool("CzyIdzie", false);
        if(czyMozeRuszac && czyMozeRuszac2) {
            #region Ruch
            float h = Input.GetAxis("Horizontal") * speed;
            if(h != 0) {
                PlayerAnimator.SetBool("CzyIdzie", true);
                FootstepSource.mute = false;
            }

            // Zero raw input leaves the last facing unchanged.
            if(Input.GetAxisRaw("Horizontal") < 0) {
                GraczGr.transform.localScale = new Vector3(Mathf.Abs(GraczGr.transform.localScale.x), GraczGr.transform.localScale.y, GraczGr.transform.localScale.z);
            } else if(Input.GetAxisRaw("Horizontal") > 0) {
                GraczGr.transform.localScale = new Vector3(-Mathf.Abs(GraczGr.transform.localScale.x), GraczGr.transform.localScale.y, GraczGr.transform.localScale.z);
            }

            // Only x is overwritten; y is kept so gravity and jumps carry on.
            RigidBody.velocity = new Vector2(h, RigidBody.velocity.y);

            // Casts 5 units down against LayermaskSkoku, but a jump needs a hit closer than 1.2
            // units.
            RaycastHit2D r2d = Physics2D.Raycast(transform.position, Vector2.down, 5, LayermaskSkoku);
            if(r2d.collider != null && r2d.distance < 1.2f && Input.GetKeyDown("space")) {
                RigidBody.AddForce(Vector2.up * jump);
                Debug.Log(r2d.distance);
            }

            // While touching a ladder within 0.5 units, vertical input replaces the falling speed
            // each frame.
            if(Physics2D.OverlapCircleAll(new Vector2(transform.position.x, transform.position.y), 0.5f, Drabiny).Length != 0) {
                float v = Input.GetAxis("Vertical") * speed;
                RigidBody.velocity = new Vector2(RigidBody.velocity.x, v);
            }
            #endregion

            FindVisibleTargetsE();
            FindVisibleTargetsPPM();
        } else {
            // Movement is blocked, so all velocity is zeroed every frame.
            RigidBody.velocity = new Vector2();
        }

        #region E
        if(celeWPoluE.Count != 0) {
            if(czyEklik == false) {
                InteractPrompt.SetActive(true);
                // The prompt drifts toward a point 1 unit above the first target.
                InteractPrompt.transform.position = Vector3.Lerp(InteractPrompt.transform.position, celeWPoluE[0].transform.position + new Vector3(0, 1, 0), Time.deltaTime * predkoscE);
            }
            if(Input.GetKeyDown(KeyCode.E)) {
                // The target's own script (for example Chowacz, DodajPrzedmiot, Rozmowa,
                // ZaladujLvl or Znajdzka) consumes and clears the flag.
                celeWPoluE[0].GetComponent<Interakcja>().Activated = true;
                czyEklik = true;
                InteractPrompt.SetActive(false);
            }
        } else {
            InteractPrompt.SetActive(false);
            // Reset only when nothing is in range, so a new prompt appears only after leaving and
            // re-entering.
            czyEklik = false;
        }
        #endregion

        #region PPM
        if(celeWPoluPPM.Count != 0) {
            if(czyPPMklik == false) {
                GrabPrompt.SetActive(true);
                GrabPrompt.transform.position = Vector3.Lerp(GrabPrompt.transform.position, celeWPoluPPM[0].transform.position + new Vector3(0, 0, 0), Time.deltaTime * predkoscE);
            }
            // Ciagniecie clears IsGrabbed itself when the button is released.
            if(Input.GetMouseButtonDown(0)) {
                celeWPoluPPM[0].GetComponent<Ciagniecie>().IsGrabbed = true;
                czyPPMklik = true;
                GrabPrompt.SetActive(false);
            }
        } else {
            GrabPrompt.SetActive(false);
            czyPPMklik = false;
        }
        #endregion

        if(Input.GetKeyDown(KeyCode.G) && SaveData.ekwipunek[2] > 0) {
            // Aim direction: d is the unit vector from the cursor's world point to the player, so
            // -d points at the cursor. For example, with the cursor to the right, po=(-k,0),
            // atan2=-90°, a=0, d=(-1,0) and -d=(1,0).
            Vector3 p = Input.mousePosition;
            p.z = 10f;
            Vector3 wp = Camera.main.ScreenToWorldPoint(p);
            Vector3 po = transform.position - wp;

            float a = (Mathf.Atan2(po.x, po.y) * Mathf.Rad2Deg + 90) * Mathf.Deg2Rad;
            Vector2 d = new Vector2(Mathf.Cos(a) * -1, Mathf.Sin(a));

            // Cloned from the granat template and then activated, so an inactive template still
            // gives a live grenade one unit toward the cursor.
            GameObject g = Instantiate(granat);
            g.transform.position = transform.position + new Vector3(-d.x,-d.y ,transform.position.z);
            g.SetActive(true);
            g.GetComponent<Rigidbody2D>().AddForce(-d * throwForce);

            SaveData.ekwipunek[2]--;
        }
        Granaty.text = SaveData.ekwipunek[2].ToString();

        // The medkit is consumed even when health is nearly full: 90 becomes 120, and the clamp
        // below cuts it to 100.
        if(Input.GetKeyDown(KeyCode.H) && SaveData.ekwipunek[0] > 0) {
            Health += 30;
            SaveData.ekwipunek[0]--;
        }
        MedkitText.text = SaveData.ekwipunek[0].ToString();

        #region Zycie
        Health = Mathf.Clamp(Health, 0, 100);
        pasekZycia.value = Health;
        // Reloading runs Start again, which reloads the save from disk, so inventory changes made
        // since the last KoniecPoziomu are lost.
        if(Health == 0) {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        #endregion

        #region czySchowany
        // Applied at the end of Update, so the movement gate reacts on the next frame.
        if(czySchowany) {
            GraczGr.SetActive(false);
            czyMozeRuszac2 = false;
            RigidBody.simulated = false;
        } else {
            GraczGr.SetActive(true);
            czyMozeRuszac2 = true;
            RigidBody.simulated = true;
        }
        #endregion
    }

    /// <summary>
    /// Collects every collider within 1.5 units on any layer whose object has an Interakcja, in the
    /// order the physics query returns them.
    /// </summary>
    private void FindVisibleTargetsE() {
        celeWPoluE.Clear();

        Collider2D[] kolidery = Physics2D.OverlapCircleAll(new Vector2(transform.position.x, transform.position.y), 1.5f);

        for(int i1 = 0; i1 < kolidery.Length; i1++) {
            if(kolidery[i1].GetComponent<Interakcja>()) {
                celeWPoluE.Add(kolidery[i1].gameObject);
            }
        }
    }
    /// <summary>
    /// Same search with a 2-unit radius, filtered to objects with Ciagniecie.
    /// </summary>
    private void FindVisibleTargetsPPM() {
        celeWPoluPPM.Clear();

        Collider2D[] kolidery = Physics2D.OverlapCircleAll(new Vector2(transform.position.x, transform.position.y), 2f);

        for(int i1 = 0; i1 < kolidery.Length; i1++) {
            if(kolidery[i1].GetComponent<Ciagniecie>()) {
                celeWPoluPPM.Add(kolidery[i1].gameObject);
            }
        }
    }

    /// <summary>
    /// Re-reads the file and copies only ekwipunek, czyMaBron and obecnyLvl into it. This keeps the
    /// znajdzki and czyKoniecGry values that Znajdzka and ZapisywanieWczytywanie write straight to
    /// disk.
    /// </summary>
    public void KoniecPoziomu() {
        Zapis z = Zapisywacz.Wczytaj();
        z.ekwipunek = this.SaveData.ekwipunek;
        z.czyMaBron = this.SaveData.czyMaBron;
        z.obecnyLvl = this.SaveData.obecnyLvl;
        Zapisywacz.Zapisz(z);
    }
}
