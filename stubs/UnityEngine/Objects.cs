// Stand-in for the Unity engine (UnityEngine): a plain engine that lets the game's scripts run; it renders nothing.
// This file: the object model (objects, components, transforms) and a minimal physics query.
using System;
using System.Collections.Generic;
using System.Globalization;
using Quaternion = System.Numerics.Quaternion;
using NVector3 = System.Numerics.Vector3;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal List<Component> m_lComponents = new List<Component>();
		private Transform m_tTransform;
		private bool m_bActive = true;

		public GameObject(string iName)
		{
			name = iName;
			m_tTransform = AddComponent<Transform>();
			Engine.Objects.Add(this);
		}

		public Transform transform => m_tTransform;
		public bool activeSelf => m_bActive;
		public bool activeInHierarchy => m_bActive && (m_tTransform.parent == null || m_tTransform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
		/// scripts.
		/// </summary>
		public void SetActive(bool iValue)
		{
			m_bActive = iValue;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component lComponent in m_lComponents)
			{
				if (lComponent is T lFound)
					return lFound;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T lComponent = new T();
			lComponent.gameObject = this;
			m_lComponents.Add(lComponent);
			return lComponent;
		}

		public void SendMessage(string iMethodName, object iValue = null)
		{
			if (!activeInHierarchy)
				return;
			bool lReceived = false;
			foreach (Component lComponent in m_lComponents.ToArray())
			{
				if (!(lComponent is MonoBehaviour))
					continue;
				System.Reflection.MethodInfo lMethod = Engine.FindMethod(lComponent.GetType(), iMethodName);
				if (lMethod == null)
					continue;
				lReceived = true;
				Engine.Call(lComponent, lMethod, iValue);
			}
			if (!lReceived)
				Debug.Log("SendMessage " + iMethodName + " has no receiver!");
		}

		static public GameObject Find(string iName)
		{
			foreach (GameObject lObject in Engine.Objects)
			{
				if (lObject.name == iName && lObject.activeInHierarchy)
					return lObject;
			}
			return null;
		}

		/// <summary>
		/// A tag no object uses gives an empty array here; Unity throws when the tag is not defined
		/// in its tag list.
		/// </summary>
		static public GameObject[] FindGameObjectsWithTag(string iTag)
		{
			List<GameObject> lFound = new List<GameObject>();
			foreach (GameObject lObject in Engine.Objects)
			{
				if (lObject.tag == iTag && lObject.activeInHierarchy)
					lFound.Add(lObject);
			}
			return lFound.ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public override string name
		{
			get => gameObject.name;
			set => gameObject.name = value;
		}

		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_bStarted;
	}

	public class Camera : Behaviour
	{
		static public Camera main
		{
			get
			{
				foreach (GameObject lObject in Engine.Objects)
				{
					if (lObject.tag == "MainCamera" && lObject.activeInHierarchy)
						return lObject.GetComponent<Camera>();
				}
				return null;
			}
		}
	}

	public class Transform : Component
	{
		private Vector3 m_vLocalPosition;
		private Quaternion m_qLocalRotation = Quaternion.Identity;
		private Vector3 m_vLocalScale = Vector3.one;
		private Transform m_tParent;
		private List<Transform> m_lChildren = new List<Transform>();

		public Vector3 localScale
		{
			get => m_vLocalScale;
			set => m_vLocalScale = value;
		}

		public Vector3 position
		{
			get => m_tParent == null ? m_vLocalPosition : m_tParent.position + Turn(m_tParent.WorldRotation, m_vLocalPosition);
			set => m_vLocalPosition = m_tParent == null ? value : Turn(Quaternion.Inverse(m_tParent.WorldRotation), value - m_tParent.position);
		}

		public Transform parent
		{
			get => m_tParent;
			set
			{
				Vector3 lPosition = position;
				Quaternion lRotation = WorldRotation;
				m_tParent?.m_lChildren.Remove(this);
				m_tParent = value;
				m_tParent?.m_lChildren.Add(this);
				position = lPosition;
				WorldRotation = lRotation;
			}
		}

		public Vector3 forward
		{
			get => Turn(WorldRotation, Vector3.forward);
			set
			{
				float lLength = value.magnitude;
				if (lLength < 1e-5f)
					return;
				float lPitch = MathF.Asin(Math.Clamp(-value.y / lLength, -1f, 1f));
				WorldRotation = Quaternion.CreateFromYawPitchRoll(MathF.Atan2(value.x, value.z), lPitch, 0f);
			}
		}

		public Vector3 eulerAngles
		{
			get
			{
				Quaternion lRotation = WorldRotation;
				Vector3 lForward = Turn(lRotation, Vector3.forward);
				Vector3 lRight = Turn(lRotation, Vector3.right);
				Vector3 lUp = Turn(lRotation, Vector3.up);
				float lX = MathF.Asin(Math.Clamp(-lForward.y, -1f, 1f));
				float lY = MathF.Atan2(lForward.x, lForward.z);
				float lZ = MathF.Atan2(lRight.y, lUp.y);
				return new Vector3(Degrees(lX), Degrees(lY), Degrees(lZ));
			}
			set => WorldRotation = Euler(value);
		}

		public void Rotate(Vector3 iEulers)
		{
			Rotate(iEulers, Space.Self);
		}

		public void Rotate(Vector3 iEulers, Space iRelativeTo)
		{
			WorldRotation = iRelativeTo == Space.Self ? WorldRotation * Euler(iEulers) : Euler(iEulers) * WorldRotation;
		}

		public void Rotate(Vector3 iAxis, float iAngle)
		{
			Vector3 lAxis = iAxis.normalized;
			WorldRotation = WorldRotation * Quaternion.CreateFromAxisAngle(new NVector3(lAxis.x, lAxis.y, lAxis.z), iAngle * MathF.PI / 180f);
		}

		public void LookAt(Vector3 iWorldPosition)
		{
			forward = iWorldPosition - position;
		}

		/// <summary>
		/// Only a direct child's exact name matches here; Unity also accepts a path such as a/b
		/// down through grandchildren.
		/// </summary>
		public Transform Find(string iName)
		{
			foreach (Transform lChild in m_lChildren)
			{
				if (lChild.name == iName)
					return lChild;
			}
			return null;
		}

		public Transform FindChild(string iName) => Find(iName);

		// World rotation = parent's world rotation * local rotation.
		private Quaternion WorldRotation
		{
			get => m_tParent == null ? m_qLocalRotation : m_tParent.WorldRotation * m_qLocalRotation;
			set
			{
				Quaternion lWorld = Quaternion.Normalize(value);
				m_qLocalRotation = m_tParent == null ? lWorld : Quaternion.Inverse(m_tParent.WorldRotation) * lWorld;
			}
		}

		static private Quaternion Euler(Vector3 iDegrees)
		{
			const float lToRadians = MathF.PI / 180f;
			return Quaternion.CreateFromYawPitchRoll(iDegrees.y * lToRadians, iDegrees.x * lToRadians, iDegrees.z * lToRadians);
		}

		static private Vector3 Turn(Quaternion iRotation, Vector3 iVector)
		{
			NVector3 lTurned = NVector3.Transform(new NVector3(iVector.x, iVector.y, iVector.z), iRotation);
			return new Vector3(lTurned.X, lTurned.Y, lTurned.Z);
		}

		// Radians to degrees in [0, 360).
		static private float Degrees(float iRadians)
		{
			float lDegrees = (iRadians * 180f / MathF.PI) % 360f;
			if (lDegrees <= 0f)
				lDegrees += 360f;
			return lDegrees >= 360f ? 0f : lDegrees;
		}
	}

	public class Renderer : Component
	{
		private Material[] m_aMaterials = { new Material() };

		/// <summary>
		/// This returns the stored material itself; Unity instead makes the renderer its own copy
		/// of the material the first time this is read.
		/// </summary>
		public Material material => m_aMaterials[0];
		public Material[] materials => m_aMaterials;
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;

		public void SetTextureOffset(string iPropertyName, Vector2 iOffset)
		{
			if (iPropertyName == "_MainTex")
				mainTextureOffset = iOffset;
		}
	}

	public class Animation : Behaviour
	{
		// Nothing is animated here.
		public void CrossFade(string iAnimation)
		{
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;

		// Prints what a player would hear.
		public void PlayOneShot(AudioClip iClip)
		{
			Console.WriteLine("sound " + iClip.name + " volume " + volume.ToString("F2", CultureInfo.InvariantCulture));
		}
	}

	public class AudioClip : Object
	{
	}

	public class Texture2D : Object
	{
	}

	public class TextAsset : Object
	{
	}

	// Axis-aligned box around transform.position + center, size scaled by localScale.
	public class BoxCollider : Component
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}

	static public class Physics
	{
		/// <summary>
		/// A segment that starts inside a box counts as a hit here; Unity's physics does not report
		/// colliders that the line starts inside.
		/// </summary>
		static public bool Linecast(Vector3 iStart, Vector3 iEnd, int iLayerMask)
		{
			foreach (GameObject lObject in Engine.Objects)
			{
				if (((1 << lObject.layer) & iLayerMask) == 0 || !lObject.activeInHierarchy)
					continue;
				foreach (Component lComponent in lObject.m_lComponents)
				{
					if (lComponent is BoxCollider lBox && Crosses(lBox, iStart, iEnd))
						return true;
				}
			}
			return false;
		}

		// Slab test of the segment against the box.
		static private bool Crosses(BoxCollider iBox, Vector3 iStart, Vector3 iEnd)
		{
			// The box here ignores rotation and parent scale, where Unity turns and scales the box
			// with the whole transform.
			Vector3 lCenter = iBox.transform.position + iBox.center;
			Vector3 lScale = iBox.transform.localScale;
			Vector3 lHalf = new Vector3(MathF.Abs(iBox.size.x * lScale.x), MathF.Abs(iBox.size.y * lScale.y), MathF.Abs(iBox.size.z * lScale.z)) / 2f;
			float[] lMin = { lCenter.x - lHalf.x, lCenter.y - lHalf.y, lCenter.z - lHalf.z };
			float[] lMax = { lCenter.x + lHalf.x, lCenter.y + lHalf.y, lCenter.z + lHalf.z };
			float[] lFrom = { iStart.x, iStart.y, iStart.z };
			float[] lDelta = { iEnd.x - iStart.x, iEnd.y - iStart.y, iEnd.z - iStart.z };
			float lEnter = 0f, lExit = 1f;
			for (int i = 0; i < 3; i++)
			{
				if (MathF.Abs(lDelta[i]) < 1e-12f)
				{
					if (lFrom[i] < lMin[i] || lFrom[i] > lMax[i])
						return false;
					continue;
				}
				float lT1 = (lMin[i] - lFrom[i]) / lDelta[i];
				float lT2 = (lMax[i] - lFrom[i]) / lDelta[i];
				lEnter = MathF.Max(lEnter, MathF.Min(lT1, lT2));
				lExit = MathF.Min(lExit, MathF.Max(lT1, lT2));
				if (lEnter > lExit)
					return false;
			}
			return true;
		}
	}
}
