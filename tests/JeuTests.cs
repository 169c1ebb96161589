/*
 * Tests of the pong game: each one drives the example scene through Engine.Frame with key names or
 * GUI clicks, then checks positions, scores, Engine.drawn and the lines the stubs print. The
 * constructor redirects Console output into sortie, so Lignes can count Play, Quit and OpenURL
 * messages from the whole test. The helpers look objects up by name on every access, so they only
 * work once a first frame has run Start. Marquer changes scores without playing a frame, so its
 * effects show on the next Jouer, Vitesses or Sens.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Chaque test charge la scene de l'exemple et joue ses images par la boucle du moteur. Les scores
/// sont statiques : on les remet a 0 a la main. Les tests d'une meme classe passent un par un.
/// </summary>
public class JeuTests
{
    /// <summary>
    /// Absolute tolerance for positions, which are sums of per-frame float steps.
    /// </summary>
    private const float Ecart = 1e-3f;
    /// <summary>
    /// xUnit builds a new instance for each test, so each test counts only its own output.
    /// </summary>
    private readonly StringWriter sortie = new StringWriter();

    public JeuTests()
    {
        Scene.Charger();
        GameManager.ScoreJoueurG = 0;
        GameManager.ScoreJoueurD = 0;
        // Console.SetOut is global and is not restored after the test.
        Console.SetOut(sortie);
        // Scene.Charger puts only the camera and the GameManager in the scene; this first frame
        // runs Start, and the ball and paddles that the helpers find by name only exist after it.
        Jouer(1);
    }

    private static void Jouer(int images, params string[] touches)
    {
        for (int i = 0; i < images; i++)
        {
            Engine.Frame(touches);
        }
    }

    private static void Cliquer(float x, float y)
    {
        Engine.Frame(new string[0], new Vector2(x, y));
    }

    private static Transform Objet(string nom)
    {
        return GameObject.Find(nom).transform;
    }

    /// <summary>
    /// Instantiate names a copy after its source plus "(Clone)"; the first object with this name in
    /// the scene is taken.
    /// </summary>
    private static Transform Balle => Objet("Balle(Clone)");
    private static Transform Gauche => Objet("EntreeRaquetteGauche");
    private static Transform Droite => Objet("EntreeRaquetteDroite");

    private static GameManager Gestionnaire => Objet("GameManager").GetComponent<GameManager>();

    // joue une image et rend le sens de la balle sur chaque axe (-1 ou 1)
    private static Vector2 Sens()
    {
        Vector3 avant = Balle.position;
        Jouer(1);
        // Math.Sign gives 0 on an axis where the ball did not move, as when timeScale is 0.
        return new Vector2(Math.Sign(Balle.position.x - avant.x), Math.Sign(Balle.position.y - avant.y));
    }

    // fait partir la balle vers la droite (1) ou la gauche (-1) par le rebond sur une raquette
    private static void Diriger(int x)
    {
        // To head right the ball is sent a hit from the left paddle, and the other way round; the
        // message goes only to the ball's scripts, not through Triggers, and a ball already
        // heading that way is left alone.
        if (Sens().x != x)
        {
            Balle.gameObject.SendMessage("OnTriggerEnter2D", (x > 0 ? Gauche : Droite).GetComponent<Collider2D>());
        }
    }

    private static void Marquer(int gauche, int droite)
    {
        for (int i = 0; i < gauche; i++)
        {
            // The goal methods are called directly, without the ball crossing a side.
            Gestionnaire.ButJoueurGauche();
        }
        for (int i = 0; i < droite; i++)
        {
            Gestionnaire.ButJoueurDroite();
        }
    }

    // vitesses en unites par seconde sur une image : la balle, puis chaque raquette (q et j tenus)
    private static (float balle, float gauche, float droite) Vitesses()
    {
        float x = Balle.position.x;
        float g = Gauche.position.y;
        float d = Droite.position.y;
        Jouer(1, "q", "j");
        // One frame lasts 1/60 s, so the distance times 60 is units per second: 0.25 per frame
        // gives 15. Rounding to two decimals absorbs float error; the ball's speed is unsigned,
        // the paddles' is signed, as Q and J both move up.
        return (MathF.Round(Math.Abs(Balle.position.x - x) * 60, 2), MathF.Round((Gauche.position.y - g) * 60, 2), MathF.Round((Droite.position.y - d) * 60, 2));
    }

    // combien de fois le moteur a affiche ce texte
    private int Lignes(string texte)
    {
        // n occurrences split the text into n + 1 parts: "a X b X" split on "X" gives 3 parts,
        // hence 2.
        return sortie.ToString().Split(texte).Length - 1;
    }

    [Fact]
    public void DepartPlaceLesRaquettesLanceLaBalleEtAfficheLeJeu()
    {
        Assert.Equal(-(GameManager.hautDroit.x - 0.5f), Gauche.position.x, Ecart);
        Assert.Equal(GameManager.hautDroit.x - 0.5f, Droite.position.x, Ecart);
        // After one frame at level 1 the ball has moved 15 / 60 = 0.25 on each axis, in a random
        // direction.
        Assert.Equal(0.25f, Math.Abs(Balle.position.x), Ecart);
        Assert.Equal(0.25f, Math.Abs(Balle.position.y), Ecart);
        Assert.Equal(new[]
        {
            "0", "0",
            "Le Premier joueur qui arrive à 10 points gagne la partie.",
            "Joueur de gauche : utilise Q pour monter et W pour descendre.",
            "Joueur de droite    : utilise J pour monter et N pour descendre.",
            "[Redemarrer]", "[Quitter]", "Niveau 1"
        }, Engine.drawn);
    }

    [Fact]
    public void LesTouchesBougentLesRaquettesSansSortirDeLEcran()
    {
        // 25 units per second over a 1/60 s frame, about 0.4167.
        float pas = 25f / 60;
        Jouer(1, "q");
        Assert.Equal(pas, Gauche.position.y, Ecart);
        Jouer(1, "w");
        Assert.Equal(0, Gauche.position.y, Ecart);
        Jouer(1, "j");
        Assert.Equal(pas, Droite.position.y, Ecart);
        Jouer(1, "n");
        Assert.Equal(0, Droite.position.y, Ecart);

        // en haut la raquette ne monte plus mais peut redescendre
        Jouer(20, "q");
        // Unclamped, 20 frames would add 8.33; the paddle must stop less than one unit below
        // hautDroit.y.
        float haut = Gauche.position.y;
        Assert.True(haut > GameManager.hautDroit.y - 1 && haut < GameManager.hautDroit.y);
        Jouer(1, "q");
        Assert.Equal(haut, Gauche.position.y, Ecart);
        Jouer(1, "w");
        Assert.Equal(haut - pas, Gauche.position.y, Ecart);
    }

    [Fact]
    public void LaBalleTourneEnHautEtEnBasDesQueSonBordTouche()
    {
        float sens = Sens().y;
        // au bord qu'elle vise : a y = ±4.8 elle tourne
        Balle.position = new Vector2(0, sens * 4.55f);
        Jouer(1);
        Assert.Equal(sens * 4.8f, Balle.position.y, Ecart);
        Jouer(1);
        Assert.Equal(sens * 4.55f, Balle.position.y, Ecart);
        // puis au bord d'en face
        Balle.position = new Vector2(0, -sens * 4.55f);
        Jouer(2);
        Assert.Equal(-sens * 4.55f, Balle.position.y, Ecart);
    }

    [Fact]
    public void LaBalleRebonditSurLaRaquetteEnFace()
    {
        float sens = Sens().x;
        Transform raquette = sens > 0 ? Droite : Gauche;
        Balle.position = new Vector2(raquette.position.x - sens * 0.8f, 0);
        // Two frames of 0.25 bring the ball from 0.8 to 0.3 from the paddle's centre, where the
        // boxes overlap; the single Play line shows one bounce.
        Jouer(2);
        Assert.Equal(1, Lignes("AudioSource.Play"));
        float x = Balle.position.x;

        // un second contact dans le meme choc ne la renvoie pas derriere la raquette
        Balle.gameObject.SendMessage("OnTriggerEnter2D", raquette.GetComponent<Collider2D>());
        Jouer(1);
        // After the bounce the ball heads -sens, so one frame moves it 0.25 further from the
        // paddle.
        Assert.Equal(x - sens * 0.25f, Balle.position.x, Ecart);
    }

    [Fact]
    public void UnButCompteAuJoueurDEnFaceEtRecentreLaBalle()
    {
        Diriger(-1);
        // Heading left and placed at x = -8.5, the ball counts a point for the right player and
        // comes back exactly to (0, 0) in one frame.
        Balle.position = new Vector2(-8.5f, 3);
        Jouer(1);
        Assert.Equal((0, 1), (GameManager.ScoreJoueurG, GameManager.ScoreJoueurD));
        Assert.Equal((0f, 0f), (Balle.position.x, Balle.position.y));

        Diriger(1);
        Balle.position = new Vector2(8.5f, 3);
        Jouer(1);
        Assert.Equal((1, 1), (GameManager.ScoreJoueurG, GameManager.ScoreJoueurD));
        Assert.Equal((0f, 0f), (Balle.position.x, Balle.position.y));
        // les rappels des touches partent quand les deux joueurs ont marque
        Assert.Equal(new[] { "1", "1", "[Redemarrer]", "[Quitter]", "Niveau 1" }, Engine.drawn);
    }

    [Fact]
    public void TousLesQuatrePointsLeNiveauMonteEtToutVaPlusVite()
    {
        Marquer(2, 1);
        // 2 + 1 = 3 points keep level 1; the fourth point gives level 2, where each speed is 5
        // higher than the 15, 25, 25 of level 1.
        Jouer(1);
        Assert.Contains("Niveau 1", Engine.drawn);
        Marquer(0, 1);
        Jouer(1);
        Assert.Contains("Niveau 2", Engine.drawn);
        Assert.Equal((20f, 30f, 30f), Vitesses());
    }

    [Fact]
    public void ADixPointsLeGagnantSAfficheEtLeJeuSArrete()
    {
        Marquer(10, 0);
        Jouer(1);
        Assert.Contains("Joueur de gauche gagne !", Engine.drawn);
        Assert.Contains(Engine.drawn, texte => texte.StartsWith("Ce jeu a été réalisé par Nordvent"));
        // With timeScale 0 deltaTime is 0, so neither the ball nor a held key moves anything.
        Assert.Equal(0, Time.timeScale);
        Vector3 arret = Balle.position;
        Jouer(3, "q");
        Assert.Equal((arret.x, arret.y), (Balle.position.x, Balle.position.y));
        Assert.Equal(0, Gauche.position.y);
        // Four frames were played since the win, yet the link opens once.
        Assert.Equal(1, Lignes("Application.OpenURL https://www.nordvent.example"));

        // timeScale is still 0 here; only the winner's message is checked.
        GameManager.ScoreJoueurG = 0;
        GameManager.ScoreJoueurD = 10;
        Jouer(1);
        Assert.Contains("Joueur de droite gagne !", Engine.drawn);
    }

    [Fact]
    public void RedemarrerRemetUneNouvellePartie()
    {
        Marquer(2, 2);
        Jouer(6, "q", "j");
        // The GUI origin is the top left of the 1280 by 720 screen; this click lands on
        // Redemarrer, and the next frame shows the new game.
        Cliquer(640, 36);
        Jouer(1);
        Assert.Equal(new[] { "0", "0" }, Engine.drawn.GetRange(0, 2));
        Assert.Contains("Niveau 1", Engine.drawn);
        Assert.Equal((0f, 0f), (Gauche.position.y, Droite.position.y));
        Assert.Equal((15f, 25f, 25f), Vitesses());

        // quatre points plus tard, les vitesses sont celles du niveau 2 de la premiere partie
        Marquer(4, 0);
        // The level rises within the frame Vitesses plays, so its speeds are already those of
        // level 2.
        Assert.Equal((20f, 30f, 30f), Vitesses());
    }

    [Fact]
    public void QuitterOuvreUneFenetreDeChoix()
    {
        Cliquer(640, 96);
        // The window's five entries end one before the last drawn text.
        Assert.Equal(new[] { "Quitter le Jeu", "Voulez vous vraiment quitter ?", "[Redemarrer une partie]", "[Non]", "[Oui]" }, Engine.drawn.GetRange(Engine.drawn.Count - 6, 5));
        // Button subtracts the window's top left from the click, so these screen points pick Non,
        // then Redemarrer une partie, then Oui.
        Cliquer(590, 290);
        Jouer(1);
        Assert.DoesNotContain("Quitter le Jeu", Engine.drawn);

        Marquer(2, 2);
        Cliquer(640, 96);
        Cliquer(640, 265);
        Jouer(1);
        Assert.DoesNotContain("Quitter le Jeu", Engine.drawn);
        Assert.Equal(new[] { "0", "0" }, Engine.drawn.GetRange(0, 2));
        Assert.Contains("Niveau 1", Engine.drawn);

        Cliquer(640, 96);
        Assert.False(Engine.quit);
        Cliquer(690, 290);
        // Oui calls Application.Quit, which sets Engine.quit.
        Assert.True(Engine.quit);
    }

    [Fact]
    public void EchapQuitteLeJeu()
    {
        // GetKeyDown lowercases KeyCode.Escape to "escape" and needs it held in this frame but not
        // in the one before.
        Jouer(1, "escape");
        Assert.True(Engine.quit);
    }
}
