// Stand-in for the Unity engine, written from the scripts' calls: objects, components and the scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string ownName;

        // A component carries its GameObject's name.
        public string name
        {
            get { return this is Component component ? component.gameObject.name : ownName; }
            set
            {
                if (this is Component component)
                {
                    component.gameObject.name = value;
                }
                else
                {
                    ownName = value;
                }
            }
        }

        // Clones the original's GameObject with every component and its field values, puts the clone
        // into the scene and returns the clone's matching component.
        public static T Instantiate<T>(T original) where T : Object
        {
            Component originalComponent = original as Component;
            GameObject source = originalComponent != null ? originalComponent.gameObject : original as GameObject;
            GameObject clone = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
            clone.components.Clear();
            foreach (Component component in source.components)
            {
                // MemberwiseClone makes a shallow copy, so a field that points at another object
                // of the original still points at the original's object in the clone, unlike
                // Unity, which redirects references inside the copied hierarchy to their copies.
                Component copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            Engine.scene.Add(clone);
            if (originalComponent != null)
            {
                return (T)(Object)clone.components[source.components.IndexOf(originalComponent)];
            }
            return (T)(Object)clone;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform
        {
            get { return GetComponent<Transform>(); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // Calls the method of that name, whatever its access, on every script of this object.
        public void SendMessage(string methodName, object value = null)
        {
            // A script without the named method is skipped silently, unlike Unity's default, which
            // logs an error when nothing receives the message; and a value sent to a method with
            // no parameter makes Invoke throw here, where Unity calls the method without it.
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Call(script, methodName, value == null ? new object[0] : new[] { value });
            }
        }

        public static GameObject Find(string name)
        {
            return Engine.scene.FirstOrDefault(objet => objet.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.scene.FirstOrDefault(objet => objet.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public void Translate(Vector3 translation)
        {
            position = position + translation;
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z));
        }
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Setting velocity moves nothing here: the frame loop has no physics step, whereas in
        /// Unity the body travels at this velocity.
        /// </summary>
        public Vector2 velocity;

        public Vector2 position
        {
            get { return transform.position; }
        }
    }

    // Its box is position ± localScale / 2; the frame loop reports when two boxes begin to overlap.
    public class Collider2D : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
            Console.WriteLine("AudioSource.Play");
        }
    }

    public class AudioClip : Object
    {
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); }
        }

        // Orthographic: the screen's height spans twice orthographicSize world units.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / Screen.height;
            return transform.position + new Vector3((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, position.z);
        }
    }
}
