/*
 * Runs the match: it builds the playing area from the camera, clones one paddle prefab into a left
 * and a right paddle, spawns the ball and draws the score, hints, buttons and quit dialog every
 * OnGUI call. The ball reports a goal by calling ButJoueurGauche or ButJoueurDroite, which raise
 * the static scores, may step up the level and send ResetBalle back to the ball. Both restart
 * buttons clear the scores and send RestartGame to the ball, which calls InitNiveau here in turn.
 * The static basGauche and hautDroit bounds are shared with the ball and paddles, so they must be
 * set before any paddle is positioned.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static int ScoreJoueurG = 0;
    public static int ScoreJoueurD = 0;
    private static int Score = 0;
    private static int ScoreMax = 10;
    private static int ChangementNiveau = 4;
    private float vitesseBalle = 15f;
    private float vitesseRaquette = 25f;
    private int Niveau = 1;
    private GameObject objetBalle;
    public Balle balle;
    public Raquette raquette;
    public Raquette raquetteG;
    public Raquette raquetteD;
    public static Vector2 basGauche;
    public static Vector2 hautDroit;
    private Rigidbody2D rb;
    private string OS;
    private bool finPartie;
    public GUISkin layout;
    public GUIStyle style1;
    public GUIStyle style2;
    public GUIStyle style3;
    public GUIStyle style4;

    Rect windowRect;
    bool show =false;

    void Start()
    {
        // Checked only on the first frame; the per-frame Escape check is in Update.
        if (Input.GetKey("escape"))
        {
            UnityEngine.Application.Quit();
        }

        Screen.orientation=ScreenOrientation.LandscapeLeft;

        // on recupere le rigidbody de l'objet
        rb = GetComponent<Rigidbody2D>();

        // Screen corners mapped to world space give the play-area bounds; paddles and ball read
        // these statics for clamping and goals.
        basGauche = Camera.main.ScreenToWorldPoint(new Vector2(0, 0));
        hautDroit = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));

        // Both paddles are copies of one prefab; Init then picks the side, position and input
        // axis, which needs the bounds computed above.
        raquetteG = Instantiate(raquette);
        raquetteD = Instantiate(raquette);

        // initialisation des raquettes
        raquetteG.Init(false);
        raquetteD.Init(true);

        Instantiate(balle);

        // The ball is looked up by tag rather than kept from Instantiate, and every later
        // SendMessage to the ball goes through this reference.
        objetBalle = GameObject.FindGameObjectWithTag("Balle");

    }

    private void OpenUrl(string url)
    {
        try
        {
            Application.OpenURL(url);
        }
        catch
        {
            throw;
        }
    }

    private void OpenUrlAndroid(string url)
    {

    }

    void OnGUI()
    {
        // mise a jours de l'affichage
        GUI.skin = layout;
        // Styles are rebuilt on every OnGUI call, so any values set on these public fields in the
        // inspector are replaced.
        style1 = new GUIStyle();
        style1.normal.textColor = Color.white;
        style1.fontSize = 30;
        style2 = new GUIStyle();
        style2.normal.textColor = Color.blue;
        style2.fontSize = 30;
        style3 = new GUIStyle();
        style3.normal.textColor = Color.red;
        style3.fontSize = 30;
        style4 = new GUIStyle();
        style4.fontSize = 30;

        // affiche le score
        GUI.Label(new Rect(Screen.width / 2 - 150 - 12, 20, 100, 100), ScoreJoueurG + "", style1);
        // Both scores sit around the screen centre; on a 1920-pixel-wide screen the left one is
        // drawn at x 798 and the right one at x 1098.
        GUI.Label(new Rect(Screen.width / 2 + 150 - 12, 20, 100, 100), ScoreJoueurD + "", style1);

        // test du systeme d'expoitation
        OS = "Autre";
        // Recomputed before GUI.Window on every call, so the dialog stays centred, for example at
        // (860, 390) on a 1920x1080 screen.
        windowRect = new Rect((Screen.width - 200) / 2, ((Screen.height - 300) / 2), 200, 100);


        // The rules and key hints stay visible until both players have scored at least once.
        if (ScoreJoueurG == 0 || ScoreJoueurD == 0)
        {
            // affiche les rappels des touches 
            GUI.Label(new Rect(Screen.width / 2 - 400, 200, 2000, 1000), "Le Premier joueur qui arrive à " + ScoreMax + " points gagne la partie.", style3);
            GUI.Label(new Rect(Screen.width / 2 - 400, 250, 2000, 1000), "Joueur de gauche : utilise Q pour monter et W pour descendre.", style3);
            GUI.Label(new Rect(Screen.width / 2 - 400, 300, 2000, 1000), "Joueur de droite    : utilise J pour monter et N pour descendre.", style3);
        }

        // affiche les bouton 
        if (GUI.Button(new Rect(Screen.width / 2 - 60, 10, 120, 53), "Redemarrer"))
        {
            // Time.timeScale is restored because the end of a match sets it to 0; the ball's
            // RestartGame then resets itself, the level and the paddles.
            ScoreJoueurG = 0;
            ScoreJoueurD = 0;
            Score = 0;
            Time.timeScale = 1f;
            Niveau = 1;
            objetBalle.SendMessage("RestartGame");
        }

        // Quitting first only raises the show flag; the confirmation window does the actual quit.
        if (GUI.Button(new Rect(Screen.width / 2 - 30, 70, 60, 53), "Quitter"))
        {
            Open();
        }
        if (show) windowRect = GUI.Window(0, windowRect, DialogWindow, "Quitter le Jeu");

        // affichage de qui gagne la partie
        if (ScoreJoueurG == ScoreMax)
        {
            GUI.Label(new Rect(Screen.width / 2 - 150, 200, 2000, 1000), "Joueur de gauche gagne !", style3);
        }
        else if (ScoreJoueurD == ScoreMax)
        {
            GUI.Label(new Rect(Screen.width / 2 - 150, 200, 2000, 1000), "Joueur de droite gagne !", style3);
        }
        // affichage de la fin de partie
        if (ScoreJoueurG == ScoreMax || ScoreJoueurD == ScoreMax)
        {
            GUI.Label(new Rect(Screen.width / 2 - 300, 250, 2000, 1000), "Ce jeu a été réalisé par Nordvent (<a href=\"https://www.nordvent.example\">www.nordvent.example</a>)", style3);
            if (OS == "Android" && !finPartie)
            {
                OpenUrl("https://www.nordvent.example");
                finPartie = true;
            }
            else if (OS == "WebGL" && !finPartie)
            {
                Application.ExternalEval("window.open('https://www.nordvent.example', '_blank')");
                finPartie = true;
            }
            else if (!finPartie)
            {
                OpenUrl("https://www.nordvent.example");
                finPartie = true;
            }
            // With timeScale at 0 the deltaTime-based ball and keyboard paddle movement stops,
            // while OnGUI keeps running so Redemarrer still works.
            Time.timeScale = 0f;
        }

        GUI.Label(new Rect(Screen.width / 2 - 70, 150, 2000, 1000), "Niveau " + Niveau, style2);
    }

    // fonction appele quand un joueur gagne un point
    public void ButJoueurGauche()
    {
        // The left player scores when the ball crosses the right edge; the score is raised before
        // augmenterNiveau because the level check uses the total.
        ScoreJoueurG++;
        augmenterNiveau();
        objetBalle.SendMessage("ResetBalle");
    }

    public void ButJoueurDroite()
    {
        ScoreJoueurD++;
        augmenterNiveau();
        objetBalle.SendMessage("ResetBalle");
    }

    // augmente la vitesse de la balle et des raquettes 
    // en fonction du niveau qui est defini par ChangementNiveau
    void augmenterNiveau()
    {
        // With ChangementNiveau 4, the 4th goal moves the ball from 15 to 20 and Niveau to 20/5-2
        // = 2; the 8th goal gives 25 and level 3.
        Score = ScoreJoueurG + ScoreJoueurD;
        if ((Score % ChangementNiveau) == 0)
        {
            vitesseBalle += 5;
            vitesseRaquette += 5;
            Niveau = ((int)vitesseBalle / 5) - 2;
            // The ball's speed is set by message, the paddles directly.
            objetBalle.SendMessage("SetVitesse", vitesseBalle);
            raquetteG.SetVitesse(vitesseRaquette);
            raquetteD.SetVitesse(vitesseRaquette);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Quitter();
        }
    }

    /// <summary>
    /// Resets the ball and paddle speeds. The callers reset the score separately.
    /// </summary>
    public void InitNiveau()
    {
        // Init also puts each paddle back at its side's edge; the ball resets its own speed in
        // RestartGame.
        Niveau = 1;
        vitesseBalle = 15f;
        vitesseRaquette = 25f;
        raquetteG.InitVitesse();
        raquetteD.InitVitesse();
        raquetteG.Init(false);
        raquetteD.Init(true);
    }

    void DialogWindow(int windowID)
    {
        float y = 20;

        GUI.Label(new Rect(5, y, windowRect.width, 20), "Voulez vous vraiment quitter ?");

        // Same reset as the Redemarrer button, then the dialog is closed.
        if (GUI.Button(new Rect(5, 45, windowRect.width - 10, 20), "Redemarrer une partie"))
        {
            ScoreJoueurG = 0;
            ScoreJoueurD = 0;
            Score = 0;
            Time.timeScale = 1f;
            Niveau = 1;
            objetBalle.SendMessage("RestartGame");
            show = false;
        }

        if (GUI.Button(new Rect(5, 70, (windowRect.width / 2) - 10, 20), "Non"))
        {
            show = false;
        }
        if (GUI.Button(new Rect((windowRect.width / 2) + 5, 70, (windowRect.width / 2) - 10, 20), "Oui"))
        {
            // Quitting goes through the ball's Quitter, which calls Application.Quit.
            objetBalle.SendMessage("Quitter");
            show = false;
        }
    }

        public void Open()
    {
        show = true;
    }

    // quitte le jeu
    public void Quitter()
    {
        Application.Quit();
    }
}
