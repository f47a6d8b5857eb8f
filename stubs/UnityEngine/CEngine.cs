// Stand-in for the engine's player loop: the host's scenes, the frame and its messages, coroutines,
// the plain physics and the animation clock. The host (example/, tests/) drives it from here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class CEngine
	{
		// The build's scenes in order: a name and the method that makes its objects.
		public static List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>>();
		// What the host's player does with the keys, the mouse and the fingers.
		public static HashSet<KeyCode> KeysHeld = new HashSet<KeyCode>();
		public static Vector3 MousePosition;
		public static bool MouseHeld;
		public static List<Touch> Touches = new List<Touch>();
		// The labels drawn in the last frame, the frame's picture, and whether the game has quit.
		public static List<string> Labels = new List<string>();
		public static RenderTexture Frame;
		public static bool Quit;

		internal static List<GameObject> m_lstObjects = new List<GameObject>();
		internal static List<Object> m_lstDestroys = new List<Object>();
		static List<Coroutine> m_lstCoroutines = new List<Coroutine>();
		static List<Behaviour> m_lstWaking = new List<Behaviour>();
		static HashSet<(Collider, Collider)> m_setTouching = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string), MethodInfo> m_dicMessages = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<KeyCode> m_setKeysBefore = new HashSet<KeyCode>();
		static bool m_blnMouseBefore;
		static int m_intHold, m_intFrame, m_intPendingLevel = -1;
		static double m_dblFixedTime;

		internal static HashSet<KeyCode> m_setKeysDown = new HashSet<KeyCode>();
		internal static bool m_blnMouseUp, m_blnInFixedStep;
		internal static double m_dblTime, m_dblLevelLoadTime;
		internal static int m_intLoadedLevel;

		// A new start: no objects, time at 0, and PlayerPrefs read from the named file.
		public static void Reset(string strPrefsFile)
		{
			foreach (GameObject objGameObject in m_lstObjects.ToList())
			{
				objGameObject.m_blnDestroyed = true;
			}
			m_lstObjects.Clear();
			m_lstDestroys.Clear();
			m_lstCoroutines.Clear();
			m_lstWaking.Clear();
			m_setTouching.Clear();
			KeysHeld.Clear();
			m_setKeysBefore.Clear();
			m_setKeysDown.Clear();
			Touches.Clear();
			Labels.Clear();
			MouseHeld = m_blnMouseBefore = m_blnMouseUp = Quit = false;
			Frame = null;
			m_intFrame = m_intHold = 0;
			m_intPendingLevel = -1;
			m_dblTime = m_dblLevelLoadTime = m_dblFixedTime = 0;
			Time.timeScale = 1;
			Application.isMobilePlatform = false;
			QualitySettings.SetQualityLevel(5, true);
			Social.Active = null;
			global::Everyplay.Reset();
			Advertisements.Advertisement.Reset();
			GooglePlayGames.PlayGamesPlatform.Reset();
			PlayerPrefs.Load(strPrefsFile);
		}

		// Loads scene 0, as the engine does when the game starts.
		public static void Boot()
		{
			LoadLevel(0);
		}

		// One frame of the given unscaled length.
		public static void Step(float sngDeltaTime)
		{
			m_intFrame++;
			m_setKeysDown = new HashSet<KeyCode>(KeysHeld.Except(m_setKeysBefore));
			m_setKeysBefore = new HashSet<KeyCode>(KeysHeld);
			m_blnMouseUp = m_blnMouseBefore && !MouseHeld;
			m_blnMouseBefore = MouseHeld;
			Time.m_sngDeltaTime = sngDeltaTime * Time.timeScale;
			m_dblTime += Time.m_sngDeltaTime;
			Advertisements.Advertisement.Update(sngDeltaTime);

			RunStarts();
			m_dblFixedTime += Time.m_sngDeltaTime;
			// Runs as many fixed steps as the scaled time owes, with no cap, whereas Unity limits
			// a frame's catch-up by Time.maximumDeltaTime; here a frame of 1 second gives 50
			// FixedUpdate calls.
			while (m_dblFixedTime >= Time.fixedDeltaTime)
			{
				m_dblFixedTime -= Time.fixedDeltaTime;
				m_blnInFixedStep = true;
				Broadcast("FixedUpdate");
				StepPhysics();
				m_blnInFixedStep = false;
				RunStarts();
			}

			Broadcast("Update");
			RunCoroutines();
			StepAnimations();
			RunStarts();
			Broadcast("LateUpdate");
			Render();
			Labels.Clear();
			Broadcast("OnGUI");

			// Pending destroys run here, after rendering and OnGUI, whereas Unity finishes them
			// after the Update loop and before rendering.
			foreach (Object objDestroy in m_lstDestroys.ToList())
			{
				DestroyNow(objDestroy);
			}
			m_lstDestroys.Clear();
			if (m_intPendingLevel >= 0)
			{
				LoadLevel(m_intPendingLevel);
			}
		}

		internal static void RequestLevel(int intLevel) { m_intPendingLevel = intLevel; }

		// Everything not kept goes, the scene is made and woken, and every script hears of it.
		static void LoadLevel(int intLevel)
		{
			m_intPendingLevel = -1;
			foreach (GameObject objGameObject in m_lstObjects.Where(o => o.transform.parent == null && !o.m_blnKept).ToList())
			{
				DestroyNow(objGameObject);
			}
			m_intLoadedLevel = intLevel;
			m_dblLevelLoadTime = m_dblTime;
			m_intHold++;
			Scenes[intLevel].Value();
			m_intHold--;
			WakeAll();
			foreach (MonoBehaviour objScript in Scripts().Where(s => s.m_blnAwoken && s.enabled).ToList())
			{
				Send(objScript, "OnLevelWasLoaded", intLevel);
			}
		}

		static IEnumerable<MonoBehaviour> Scripts()
		{
			return ActiveObjects().SelectMany(o => o.m_lstComponents.OfType<MonoBehaviour>());
		}

		static IEnumerable<GameObject> ActiveObjects()
		{
			return m_lstObjects.Where(o => !o.m_blnDestroyed && o.activeInHierarchy);
		}

		// A component made at run time wakes at once; one made by a scene or a copy wakes when that is done.
		internal static void Made(Component objComponent)
		{
			if (objComponent is Behaviour objBehaviour)
			{
				m_lstWaking.Add(objBehaviour);
				if (m_intHold == 0)
				{
					WakeAll();
				}
			}
		}

		static void WakeAll()
		{
			List<Behaviour> lstWaking = m_lstWaking.ToList();
			m_lstWaking.Clear();
			foreach (Behaviour objBehaviour in lstWaking)
			{
				Wake(objBehaviour);
			}
		}

		static void Wake(Behaviour objBehaviour)
		{
			if (objBehaviour.m_blnAwoken || objBehaviour.m_blnDestroyed || !objBehaviour.gameObject.activeInHierarchy)
			{
				return;
			}
			objBehaviour.m_blnAwoken = true;
			Send(objBehaviour, "Awake");
			if (objBehaviour.enabled)
			{
				Send(objBehaviour, "OnEnable");
			}
		}

		// The scripts that this activation woke or turned off; a coroutine stops with its object.
		internal static void ActiveChanged(Behaviour[] aobjBehaviours, bool blnActive)
		{
			foreach (Behaviour objBehaviour in aobjBehaviours)
			{
				if (blnActive && !objBehaviour.m_blnAwoken)
				{
					Wake(objBehaviour);
				}
				else if (objBehaviour.m_blnAwoken && objBehaviour.enabled)
				{
					Send(objBehaviour, blnActive ? "OnEnable" : "OnDisable");
				}
			}
			m_lstCoroutines.RemoveAll(c => !c.m_objOwner.gameObject.activeInHierarchy);
		}

		// Calls a message by name, whatever its access; an exception is logged, as the engine does.
		internal static void Send(Component objTarget, string strMessage, params object[] aobjArguments)
		{
			MethodInfo objMethod = FindMessage(objTarget.GetType(), strMessage, aobjArguments.Length);
			if (objMethod == null)
			{
				return;
			}
			try
			{
				object objResult = objMethod.Invoke(objTarget, aobjArguments);
				if (objResult is System.Collections.IEnumerator objRoutine)
				{
					StartCoroutine((MonoBehaviour)objTarget, objRoutine);
				}
			}
			catch (TargetInvocationException objException)
			{
				Console.WriteLine(objException.InnerException);
			}
		}

		// Looked up once a type, in the type and its bases.
		static MethodInfo FindMessage(Type objType, string strMessage, int intArguments)
		{
			// The match is on argument count, so a collision or trigger handler written with no
			// parameter is never found here, though Unity calls such an OnCollisionEnter() too;
			// the first same-named method with that count in the nearest type wins, and the result
			// is cached, null included.
			if (!m_dicMessages.TryGetValue((objType, strMessage), out MethodInfo objMethod))
			{
				for (Type objSearch = objType; objSearch != null && objMethod == null; objSearch = objSearch.BaseType)
				{
					objMethod = objSearch.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == strMessage && m.GetParameters().Length == intArguments);
				}
				m_dicMessages[(objType, strMessage)] = objMethod;
			}
			return objMethod;
		}

		static void Broadcast(string strMessage)
		{
			foreach (MonoBehaviour objScript in Scripts().Where(s => s.m_blnStarted && s.enabled).ToList())
			{
				if (!objScript.m_blnDestroyed && objScript.enabled && objScript.gameObject.activeInHierarchy)
				{
					Send(objScript, strMessage);
				}
			}
		}

		static void RunStarts()
		{
			List<MonoBehaviour> lstStarting;
			while ((lstStarting = Scripts().Where(s => s.m_blnAwoken && s.enabled && !s.m_blnStarted).ToList()).Count > 0)
			{
				foreach (MonoBehaviour objScript in lstStarting)
				{
					// A Start before it may have turned this one off.
					if (objScript.enabled && !objScript.m_blnDestroyed && objScript.gameObject.activeInHierarchy)
					{
						objScript.m_blnStarted = true;
						Send(objScript, "Start");
					}
				}
			}
		}

		// Runs to the first yield at once.
		internal static Coroutine StartCoroutine(MonoBehaviour objOwner, System.Collections.IEnumerator objRoutine)
		{
			Coroutine objCoroutine = new Coroutine { m_objOwner = objOwner, m_objRoutine = objRoutine };
			if (Advance(objCoroutine))
			{
				m_lstCoroutines.Add(objCoroutine);
			}
			return objCoroutine;
		}

		static bool Advance(Coroutine objCoroutine)
		{
			try
			{
				if (!objCoroutine.m_objRoutine.MoveNext())
				{
					return false;
				}
			}
			catch (Exception objException)
			{
				Console.WriteLine(objException);
				return false;
			}
			objCoroutine.m_intFrame = m_intFrame;
			// Only WaitForSeconds sets a resume time, measured against scaled time; any other
			// yielded value, a nested coroutine included, resumes on the next frame, whereas Unity
			// waits for a yielded coroutine to finish.
			objCoroutine.m_sngResumeTime = objCoroutine.m_objRoutine.Current is WaitForSeconds objWait ? (float)m_dblTime + objWait.m_sngSeconds : 0;
			return true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine objCoroutine in m_lstCoroutines.ToList())
			{
				MonoBehaviour objOwner = objCoroutine.m_objOwner;
				if (objOwner.m_blnDestroyed || !objOwner.gameObject.activeInHierarchy)
				{
					m_lstCoroutines.Remove(objCoroutine);
				}
				else if (objCoroutine.m_intFrame < m_intFrame && m_dblTime >= objCoroutine.m_sngResumeTime - 1e-5 && !Advance(objCoroutine))
				{
					m_lstCoroutines.Remove(objCoroutine);
				}
			}
		}

		static void StepAnimations()
		{
			foreach (Animation objAnimation in ActiveObjects().SelectMany(o => o.m_lstComponents.OfType<Animation>()).ToList())
			{
				objAnimation.Advance(Time.deltaTime);
			}
		}

		// Drag, gravity unless standing on a box's top, movement, then the colliders' messages.
		static void StepPhysics()
		{
			float sngStep = Time.fixedDeltaTime;
			List<GameObject> lstActive = ActiveObjects().ToList();
			List<BoxCollider> lstBoxes = lstActive.SelectMany(o => o.m_lstComponents.OfType<BoxCollider>()).Where(b => b.enabled).ToList();
			foreach (Rigidbody objBody in lstActive.SelectMany(o => o.m_lstComponents.OfType<Rigidbody>()).ToList())
			{
				if (objBody.constraints == RigidbodyConstraints.FreezeAll)
				{
					objBody.velocity = Vector3.zero;
					continue;
				}
				Transform objTransform = objBody.transform;
				Collider objOwn = objBody.GetComponents<Collider>().FirstOrDefault(c => !c.isTrigger);
				BoxCollider objGround = objOwn != null && objOwn.enabled ? lstBoxes.FirstOrDefault(b => b.Holds(objTransform.position)) : null;
				objBody.velocity = objBody.velocity * Math.Max(0, 1 - objBody.drag * sngStep);
				if (objBody.useGravity && (objGround == null || objTransform.position.y > objGround.Top + 0.01f))
				{
					objBody.velocity = objBody.velocity + new Vector3(0, -9.81f * sngStep, 0);
				}
				objTransform.position = objTransform.position + objBody.velocity * sngStep;
				if (objGround != null && objTransform.position.y < objGround.Top)
				{
					objTransform.position = new Vector3(objTransform.position.x, objGround.Top, objTransform.position.z);
					objBody.velocity = new Vector3(objBody.velocity.x, Math.Max(0, objBody.velocity.y), objBody.velocity.z);
				}
			}

			List<CapsuleCollider> lstColliders = lstActive.SelectMany(o => o.m_lstComponents.OfType<CapsuleCollider>()).Where(c => c.enabled).ToList();
			HashSet<(Collider, Collider)> setTouching = new HashSet<(Collider, Collider)>();
			for (int intFirst = 0; intFirst < lstColliders.Count; intFirst++)
			{
				for (int intSecond = intFirst + 1; intSecond < lstColliders.Count; intSecond++)
				{
					CapsuleCollider objA = lstColliders[intFirst], objB = lstColliders[intSecond];
					// Only capsule colliders meet here, by the distance between their centres
					// against the sum of their radii; box colliders act only as ground in the loop
					// above, while Unity collides every shape.
					if (objA.gameObject == objB.gameObject || (objA.rigidbody == null && objB.rigidbody == null) || !objA.enabled || !objB.enabled
						|| Vector3.Distance(objA.WorldCenter, objB.WorldCenter) >= objA.radius + objB.radius)
					{
						continue;
					}
					setTouching.Add((objA, objB));
					// Triggers hear only OnTriggerStay, once each fixed step while they overlap,
					// and solid pairs hear only OnCollisionEnter on the first step of touching;
					// Unity also sends OnTriggerEnter, OnTriggerExit, OnCollisionStay and
					// OnCollisionExit.
					if (objA.isTrigger || objB.isTrigger)
					{
						Tell(objA, objB, "OnTriggerStay", objB);
						Tell(objB, objA, "OnTriggerStay", objA);
					}
					else if (!m_setTouching.Contains((objA, objB)))
					{
						Tell(objA, objB, "OnCollisionEnter", new Collision(objB));
						Tell(objB, objA, "OnCollisionEnter", new Collision(objA));
					}
				}
			}
			m_setTouching = setTouching;
		}

		static void Tell(Collider objTo, Collider objOther, string strMessage, object objArgument)
		{
			if (objTo.m_blnDestroyed || objOther.m_blnDestroyed)
			{
				return;
			}
			foreach (MonoBehaviour objScript in objTo.GetComponents<MonoBehaviour>().Where(s => s.m_blnAwoken))
			{
				Send(objScript, strMessage, objArgument);
			}
		}

		// The main camera's enabled image effects filter the frame in order.
		static void Render()
		{
			Camera objCamera = Camera.main;
			if (objCamera == null)
			{
				return;
			}
			RenderTexture objSource = new RenderTexture();
			foreach (MonoBehaviour objEffect in objCamera.GetComponents<MonoBehaviour>().Where(s => s.enabled && s.m_blnStarted))
			{
				if (FindMessage(objEffect.GetType(), "OnRenderImage", 2) != null)
				{
					RenderTexture objDestination = new RenderTexture();
					Send(objEffect, "OnRenderImage", objSource, objDestination);
					objSource = objDestination;
				}
			}
			Frame = objSource;
		}

		// Copies the object, its children and their components; references inside the copy point into it.
		internal static GameObject Copy(GameObject objOriginal, Vector3? objPosition, Quaternion? objRotation)
		{
			Dictionary<Object, Object> dicCopies = new Dictionary<Object, Object>();
			m_intHold++;
			GameObject objCopy = CopyTree(objOriginal, null, dicCopies);
			foreach (MonoBehaviour objScript in dicCopies.Values.OfType<MonoBehaviour>())
			{
				for (Type objType = objScript.GetType(); objType != typeof(MonoBehaviour); objType = objType.BaseType)
				{
					foreach (FieldInfo objField in objType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (objField.GetValue(objScript) is Object objValue && dicCopies.TryGetValue(objValue, out Object objInside))
						{
							objField.SetValue(objScript, objInside);
						}
					}
				}
			}
			objCopy.name = objOriginal.name + "(Clone)";
			objCopy.transform.position = objPosition ?? objOriginal.transform.position;
			objCopy.transform.rotation = objRotation ?? objOriginal.transform.rotation;
			m_intHold--;
			WakeAll();
			return objCopy;
		}

		static GameObject CopyTree(GameObject objOriginal, Transform objParent, Dictionary<Object, Object> dicCopies)
		{
			GameObject objCopy = objOriginal.transform is RectTransform ? new GameObject(objOriginal.name, typeof(RectTransform)) : new GameObject(objOriginal.name);
			objCopy.tag = objOriginal.tag;
			objCopy.m_blnActive = objOriginal.m_blnActive;
			dicCopies[objOriginal] = objCopy;
			dicCopies[objOriginal.transform] = objCopy.transform;
			objCopy.transform.parent = objParent;
			objCopy.transform.localPosition = objOriginal.transform.localPosition;
			objCopy.transform.localRotation = objOriginal.transform.localRotation;
			foreach (Component objComponent in objOriginal.m_lstComponents.Where(c => !(c is Transform)))
			{
				Component objComponentCopy = objComponent.Copy();
				objComponentCopy.m_objGameObject = objCopy;
				objCopy.m_lstComponents.Add(objComponentCopy);
				dicCopies[objComponent] = objComponentCopy;
				Made(objComponentCopy);
			}
			foreach (Transform objChild in objOriginal.transform.m_lstChildren)
			{
				CopyTree(objChild.gameObject, objCopy.transform, dicCopies);
			}
			return objCopy;
		}

		internal static void DestroyNow(Object objTarget)
		{
			if (!objTarget)
			{
				return;
			}
			if (objTarget is GameObject objGameObject)
			{
				foreach (Transform objTransform in objGameObject.transform.SelfAndChildren().ToList())
				{
					foreach (Component objComponent in objTransform.gameObject.m_lstComponents)
					{
						if (objComponent is Behaviour objBehaviour && objBehaviour.m_blnAwoken && objBehaviour.enabled && objTransform.gameObject.activeInHierarchy)
						{
							// Only OnDisable is sent; Unity would also call OnDestroy on each
							// script, which never happens here.
							Send(objBehaviour, "OnDisable");
						}
						objComponent.m_blnDestroyed = true;
					}
					objTransform.gameObject.m_blnDestroyed = true;
					m_lstObjects.Remove(objTransform.gameObject);
				}
				objGameObject.transform.parent?.m_lstChildren.Remove(objGameObject.transform);
				m_lstCoroutines.RemoveAll(c => c.m_objOwner.m_blnDestroyed);
			}
			else
			{
				if (objTarget is Component objComponent)
				{
					objComponent.gameObject.m_lstComponents.Remove(objComponent);
				}
				// A lone component is removed without OnDisable or OnDestroy, unlike Unity.
				objTarget.m_blnDestroyed = true;
			}
		}
	}
}
