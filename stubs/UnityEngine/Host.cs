// Stand-in for the Unity engine, not the real thing: the frame loop that the host (the example)
// drives, with the scenes, held input, coroutines, simple physics and 2D triggers that the game's
// scripts rely on. Nothing is drawn and nothing is heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public const float deltaTime = 0.02f;

        /// <summary>Set by Application.Quit, for the host to end the game.</summary>
        public static bool quit;

        internal static int frame;
        internal static double now;
        internal static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
        internal static readonly Dictionary<string, (float value, int since)> held = new Dictionary<string, (float, int)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double wake;
            public int frame;
        }

        /// <summary>Every object of the open scenes, active or not, for the host to show.</summary>
        public static IReadOnlyList<GameObject> objects => GameObject.all;

        /// <summary>Registers a scene in build order, with the code that creates its objects.</summary>
        public static void AddScene(string name, Action create) => SceneManager.scenes.Add((name, create));

        /// <summary>Opens a scene as the program's start does: nothing is kept from before.</summary>
        public static void Open(string scene)
        {
            foreach (var g in GameObject.all.ToList()) Kill(g);
            destroys.Clear();
            held.Clear();
            quit = false;
            SceneManager.LoadScene(scene);
            SceneManager.Load();
        }

        /// <summary>Holds a key, button or axis by name; a hold's first frame is the next one.</summary>
        public static void Hold(string input, float value = 1) =>
            held[input] = (value, held.TryGetValue(input, out var h) ? h.since : frame + 1);

        public static void Release(string input) => held.Remove(input);

        /// <summary>Plays that much game time, one frame at least.</summary>
        public static void Run(float seconds)
        {
            for (var i = Math.Max(1, (int)Math.Round(seconds / deltaTime)); i > 0; i--) Frame();
        }

        public static void Press(string input, float value, float seconds)
        {
            Hold(input, value);
            Run(seconds);
            Release(input);
        }

        public static void Frame()
        {
            frame++;
            now += deltaTime;
            foreach (var script in Scripts())
                if (started.Add(script)) Send(script, "Start");
            foreach (var script in Scripts()) Send(script, "FixedUpdate");
            Physics();
            foreach (var script in Scripts()) Send(script, "Update");
            foreach (var r in routines.ToList())
            {
                if (r.owner.destroyed) routines.Remove(r);
                else if (r.frame < frame && Due(r.wake)) Step(r);
            }
            foreach (var d in destroys.ToList())
                if (Due(d.at)) { destroys.Remove(d); Kill(d.obj); }
            if (SceneManager.pending != null) SceneManager.Load();
        }

        /// <summary>Whether the game time at has come, give or take the rounding of 0.02 s steps.</summary>
        internal static bool Due(double at) => now >= at - 1e-6;

        static List<MonoBehaviour> Scripts() =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>Calls the message by name, private or public, on an active script.</summary>
        internal static void Send(Component component, string message, params object[] args)
        {
            if (!(component is MonoBehaviour) || component.destroyed || !component.gameObject.activeInHierarchy) return;
            var method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { method?.Invoke(component, args); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine r)
        {
            r.frame = frame;
            bool more;
            try { more = r.steps.MoveNext(); }
            catch (Exception e) { Console.Error.WriteLine(e); more = false; }
            if (!more) routines.Remove(r);
            else r.wake = r.steps.Current is WaitForSeconds wait ? now + wait.seconds : 0;
        }

        internal static void Kill(Object obj)
        {
            if (obj.destroyed) return;
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                GameObject.all.Remove(g);
                foreach (var child in g.transform.children.ToList()) Kill(child.gameObject);
                foreach (var component in g.components) component.destroyed = true;
            }
            else if (obj is Component c) c.gameObject.components.Remove(c);
        }

        internal static GameObject Root(GameObject g) => g.transform.parent is null ? g : Root(g.transform.parent.gameObject);

        static void Physics()
        {
            var active = GameObject.all.Where(g => g.activeInHierarchy).ToList();
            foreach (var body in active.Select(g => g.GetComponent<Rigidbody2D>()).Where(b => !(b is null)))
            {
                var at = body.target ?? body.transform.position;
                body.target = null;
                body.velocity = new Vector2(body.velocity.x, body.velocity.y - 9.81f * body.gravityScale * deltaTime);
                body.transform.position = new Vector3(at.x + body.velocity.x * deltaTime, at.y + body.velocity.y * deltaTime, body.transform.position.z);
            }

            var boxes = active.SelectMany(g => g.components.OfType<BoxCollider2D>()).ToList();
            var touching = new HashSet<(BoxCollider2D, BoxCollider2D)>(
                from trigger in boxes where trigger.isTrigger
                from other in boxes where other.gameObject != trigger.gameObject && other.GetComponent<Rigidbody2D>() && Overlap(trigger, other)
                select (trigger, other));
            foreach (var (trigger, other) in touching.Except(contacts).ToList())
                Touch(trigger, other, "OnTriggerEnter2D");
            // A pair that ends because one side was deactivated or destroyed sends nothing.
            foreach (var (trigger, other) in contacts.Except(touching).ToList())
                if (trigger && other && trigger.gameObject.activeInHierarchy && other.gameObject.activeInHierarchy)
                    Touch(trigger, other, "OnTriggerExit2D");
            contacts = touching;
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b) =>
            Math.Abs(a.transform.position.x - b.transform.position.x) < (a.size.x + b.size.x) / 2 &&
            Math.Abs(a.transform.position.y - b.transform.position.y) < (a.size.y + b.size.y) / 2;

        static void Touch(BoxCollider2D a, BoxCollider2D b, string message)
        {
            foreach (var c in a.gameObject.components.ToList()) Send(c, message, b);
            foreach (var c in b.gameObject.components.ToList()) Send(c, message, a);
        }
    }
}
