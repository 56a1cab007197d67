// Small working replacement for the iGUI menu framework: elements are components on the objects
// below "iGUI Root"; the root fills its code-behind's fields by variableName and calls its handlers
// by name, <variableName>_<Event>(element). Nothing is drawn: the player prints what is shown.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace iGUI
{
	public delegate void iGUIEventCallback(iGUIElement caller);

	public enum iGUILoading
	{
		Circuit
	}

	public class iGUIElement : MonoBehaviour
	{
		public string variableName = string.Empty;
		public new bool enabled = true;
		public bool passive;
		public Rect positionAndSize;
		public GUIStyle style = new GUIStyle();
		public GUIContent label = new GUIContent();

		/// <summary>
		/// The nearest element above this one, or null for the root.
		/// </summary>
		public iGUIElement container
		{
			get
			{
				for (Transform parent = transform.parent; parent != null; parent = parent.parent)
				{
					iGUIElement element = parent.GetComponent<iGUIElement>();
					if (element != null)
					{
						return element;
					}
				}
				return null;
			}
		}

		public void setPositionAndSize(Rect rect)
		{
			positionAndSize = rect;
		}

		public void setY(float y)
		{
			positionAndSize.y = y;
		}

		/// <summary>
		/// Enabling calls the code-behind's "_Enable" handler and lets this element's actions act.
		/// </summary>
		public void setEnabled(bool value)
		{
			enabled = value;
			if (value)
			{
				iGUIRoot root = Root;
				if (root != null)
				{
					root.CallHandler(this, "Enable");
				}
				foreach (iGUIAction action in GetComponents<iGUIAction>())
				{
					action.act(this);
				}
			}
		}

		/// <summary>
		/// Shown while this element and every container above it is enabled.
		/// </summary>
		public bool IsVisible
		{
			get { return gameObject.active && enabled && (container == null || container.IsVisible); }
		}

		/// <summary>
		/// Takes input while visible and neither it nor a container above it is passive.
		/// </summary>
		public bool IsClickable
		{
			get { return gameObject.active && enabled && !passive && (container == null || container.IsClickable); }
		}

		internal iGUIRoot Root
		{
			get { return transform.root.GetComponent<iGUIRoot>(); }
		}
	}

	public class iGUIContainer : iGUIElement
	{
	}

	public class iGUIPanel : iGUIContainer
	{
	}

	public class iGUIWindow : iGUIContainer
	{
	}

	public class iGUISlidePanel : iGUIContainer
	{
		public float controlPanelHeight;
		public GUIStyle selectedStyle = new GUIStyle();
		public GUIStyle nonSelectedStyle = new GUIStyle();
	}

	public class iGUIButton : iGUIElement
	{
	}

	public class iGUILabel : iGUIElement
	{
	}

	public class iGUIImage : iGUIElement
	{
	}

	public class iGUITextfield : iGUIElement
	{
		public string value = string.Empty;
	}

	public class iGUIProgressBar : iGUIElement
	{
		public float value;
	}

	public class iGUIAction : MonoBehaviour
	{
		public iGUIElement[] targets = new iGUIElement[0];

		public virtual void act(iGUIElement caller)
		{
		}
	}

	public class iGUIRoot : iGUIElement
	{
		public static iGUIRoot instance;

		public GUISkin guiSkin;
		public iGUIEventCallback resolutionChangeCallback;

		private MonoBehaviour _codeBehind;

		/// <summary>
		/// Fills the code-behind's element fields by variableName, before any Start.
		/// </summary>
		private void Awake()
		{
			instance = this;
			foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
			{
				if (behaviour.GetType().Name.StartsWith("iGUICode_"))
				{
					_codeBehind = behaviour;
				}
			}
			if (_codeBehind == null)
			{
				return;
			}
			foreach (iGUIElement element in Elements())
			{
				FieldInfo field = _codeBehind.GetType().GetField(element.variableName);
				if (field != null && field.FieldType.IsAssignableFrom(element.GetType()))
				{
					field.SetValue(_codeBehind, element);
				}
			}
		}

		/// <summary>
		/// The root's "_Init" handler first, then each element's in order.
		/// </summary>
		private void Start()
		{
			foreach (iGUIElement element in Elements())
			{
				CallHandler(element, "Init");
			}
		}

		/// <summary>
		/// The root and every element below it, in order.
		/// </summary>
		public List<iGUIElement> Elements()
		{
			List<iGUIElement> result = new List<iGUIElement>();
			Collect(transform, result);
			return result;
		}

		private static void Collect(Transform transform, List<iGUIElement> result)
		{
			result.AddRange(transform.GetComponents<iGUIElement>());
			for (int i = 0; i < transform.childCount; i++)
			{
				Collect(transform.GetChild(i), result);
			}
		}

		public iGUIElement FindElement(string variableName)
		{
			return Elements().Find(e => e.variableName == variableName);
		}

		internal void CallHandler(iGUIElement element, string eventName)
		{
			if (_codeBehind == null)
			{
				return;
			}
			MethodInfo method = _codeBehind.GetType().GetMethod(element.variableName + "_" + eventName);
			if (method == null)
			{
				return;
			}
			try
			{
				method.Invoke(_codeBehind, new object[] { element });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}

		/// <summary>
		/// A click calls "_ClickUp", unless the button or a container above it is disabled or
		/// passive.
		/// </summary>
		public bool Click(iGUIButton button)
		{
			if (!button.IsClickable)
			{
				return false;
			}
			CallHandler(button, "ClickUp");
			return true;
		}

		/// <summary>
		/// A new value calls "_ValueChange".
		/// </summary>
		public bool Type(iGUITextfield field, string text)
		{
			if (!field.IsClickable)
			{
				return false;
			}
			if (field.value != text)
			{
				field.value = text;
				CallHandler(field, "ValueChange");
			}
			return true;
		}

		public void ResolutionChanged()
		{
			if (resolutionChangeCallback != null)
			{
				resolutionChangeCallback(this);
			}
		}

		public void refresh()
		{
		}
	}

	public class iGUILoadingIndicator
	{
		public GUIContent label = new GUIContent();
		public Texture image;
		public float y;
		internal iGUIRoot root;

		public void setY(float value)
		{
			y = value;
		}

		/// <summary>
		/// Shown on the root it was made for, until it is hidden or that root goes.
		/// </summary>
		public bool IsShown
		{
			get { return root != null && root == iGUIRoot.instance; }
		}
	}

	public static class iGUILoadingHelper
	{
		public static iGUILoadingIndicator indicator;
		public static float progress;

		public static void showLoading(iGUILoading type, float size)
		{
			indicator = new iGUILoadingIndicator();
			indicator.root = iGUIRoot.instance;
			progress = 0f;
		}

		public static void hideLoading()
		{
			if (indicator != null)
			{
				indicator.root = null;
			}
		}
	}
}
