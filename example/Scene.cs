using UnityEngine;

/// <summary>
/// Ce que la scene et les prefabs de l'editeur contiendraient : la camera, le GameManager et les
/// prefabs de la balle et de la raquette, qui restent hors de la scene.
/// </summary>
public static class Scene
{
    public static void Charger()
    {
        Engine.Reset();
        Screen.width = 1280;
        Screen.height = 720;

        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>().orthographicSize = 5;
        Engine.scene.Add(camera);

        GameObject balle = new GameObject("Balle") { tag = "Balle" };
        balle.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        balle.AddComponent<Rigidbody2D>();
        balle.AddComponent<Collider2D>();
        balle.AddComponent<AudioSource>();

        GameObject raquette = new GameObject("Raquette") { tag = "Raquette" };
        raquette.transform.localScale = new Vector3(0.5f, 2, 1);
        raquette.AddComponent<Rigidbody2D>();
        raquette.AddComponent<Collider2D>();

        GameObject gestionnaire = new GameObject("GameManager");
        GameManager gameManager = gestionnaire.AddComponent<GameManager>();
        gameManager.balle = balle.AddComponent<Balle>();
        gameManager.raquette = raquette.AddComponent<Raquette>();
        Engine.scene.Add(gestionnaire);
    }
}
