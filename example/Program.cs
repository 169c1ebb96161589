using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Joue les images demandees sur l'entree standard ("N [touche ...]" ou "click X Y")
// et affiche apres chaque commande ce que montre l'ecran.
Scene.Charger();
int image = 0;
string ligne;
while (!Engine.quit && (ligne = Console.ReadLine()) != null)
{
    string[] mots = ligne.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (mots.Length == 0)
    {
        continue;
    }
    if (mots[0] == "click")
    {
        Engine.Frame(new string[0], new Vector2(float.Parse(mots[1], CultureInfo.InvariantCulture), float.Parse(mots[2], CultureInfo.InvariantCulture)));
        image++;
    }
    else
    {
        for (int i = int.Parse(mots[0]); i > 0 && !Engine.quit; i--)
        {
            Engine.Frame(mots.Skip(1));
            image++;
        }
    }
    // la balle puis les raquettes, avec leur position
    string positions = string.Concat(new[] { "Balle", "Raquette" }.SelectMany(tag => Engine.scene.Where(objet => objet.tag == tag))
        .Select(objet => string.Format(CultureInfo.InvariantCulture, " {0} ({1:F2}, {2:F2})", objet.name, objet.transform.position.x, objet.transform.position.y)));
    Console.WriteLine("frame " + image + ":" + positions);
    Console.WriteLine("  " + string.Join(" | ", Engine.drawn));
}
