// Stand-in for the game engine's player loop. The engine runs frames by itself; here the host (the
// example or a test) builds its scene in code, as a scene file would, and runs each frame with Step.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
			public float repeatRate;
		}

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public double until;
			public bool endOfFrame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly List<Routine> routines = new List<Routine>();
		static int frameCount;
		static double clock;

		// One frame: the clock moves on, new scripts get Awake then Start, enabled ones Update, then
		// the invokes that fell due and the coroutines whose wait is over run.
		public static void Step(float deltaTime)
		{
			frameCount++;
			clock += deltaTime;
			Time.deltaTime = deltaTime;

			MonoBehaviour[] scripts = LiveComponents().OfType<MonoBehaviour>().ToArray();
			foreach (MonoBehaviour script in scripts.Where(s => !s.awoken))
			{
				if (IsLive(script))
				{
					script.awoken = true;
					script.Call("Awake");
				}
			}
			foreach (MonoBehaviour script in scripts.Where(s => s.awoken && !s.started))
			{
				if (IsLive(script) && script.enabled)
				{
					script.started = true;
					script.Call("Start");
				}
			}
			foreach (MonoBehaviour script in scripts.Where(s => s.started))
			{
				if (IsLive(script) && script.enabled)
				{
					script.Call("Update");
				}
			}

			Invocation next;
			while ((next = invocations.Where(i => i.due <= clock).OrderBy(i => i.due).FirstOrDefault()) != null)
			{
				if (next.repeatRate > 0f)
				{
					next.due += next.repeatRate;
				}
				else
				{
					invocations.Remove(next);
				}
				next.owner.Call(next.method);
			}

			foreach (Routine routine in routines.ToArray())
			{
				if (!routine.endOfFrame && routine.frame < frameCount && routine.until <= clock)
				{
					Resume(routine);
				}
			}
			foreach (Routine routine in routines.ToArray())
			{
				if (routine.endOfFrame)
				{
					Resume(routine);
				}
			}
		}

		// Destroys every object, texture, invoke and coroutine, resets the clock and the host's input and screen.
		public static void Clear()
		{
			foreach (GameObject gameObject in objects)
			{
				gameObject.destroyed = true;
				gameObject.components.ForEach(c => c.destroyed = true);
			}
			objects.Clear();
			invocations.Clear();
			routines.Clear();
			frameCount = 0;
			clock = 0;
			Time.deltaTime = 0f;
			Input.Clear();
			Screen.width = 1136;
			Screen.height = 640;
			RenderTexture.active = null;
			Texture.loaded.Clear();
		}

		internal static IEnumerable<Component> LiveComponents()
		{
			return objects.Where(o => o.active).SelectMany(o => o.components).ToArray();
		}

		static bool IsLive(Component component)
		{
			return component && component.gameObject.active;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeatRate)
		{
			invocations.Add(new Invocation { owner = owner, method = method, due = clock + time, repeatRate = repeatRate });
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Resume(routine);
		}

		static void Resume(Routine routine)
		{
			routine.endOfFrame = false;
			if (!routine.owner || !routine.body.MoveNext())
			{
				routines.Remove(routine);
				return;
			}
			object wait = routine.body.Current;
			routine.frame = frameCount;
			routine.until = clock + (wait is WaitForSeconds seconds ? seconds.seconds : 0f);
			routine.endOfFrame = wait is WaitForEndOfFrame;
		}
	}
}
