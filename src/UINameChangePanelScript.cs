/*
 * Popup that renames an object, with either one name field or a first-name and last-name pair.
 * ReInitDefault and ReInitNpc share placement and callback setup through ReInitBase, then fill the
 * fields and titles and set IsNpcChange. That flag decides how many fields are used, which
 * character limits apply and what the callback receives. ButtonActionChange passes LinkedObject
 * and the entered text to the callback only when the required fields are not empty, and it closes
 * the panel in every case. The input field handlers clamp the text and play a sound when the
 * committed text changes.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UINameChangePanelScript : MonoBehaviour
{
	[SerializeField] private RectTransform rectTransform;
	[SerializeField] private UIShiftHider uiShiftHider;
	
	[SerializeField] private RectTransform rectTransformContent;

	[SerializeField] private RectTransform rectTransformIF1;
	[SerializeField] public TextMeshProUGUI textTitle0;
	[SerializeField] private UIInputField inputField0;
	[SerializeField] public TextMeshProUGUI textTitle1;
	[SerializeField] private UIInputField inputField1;

	[SerializeField] private float yAdd = 35f;

	private bool isActive;
	/// <summary>
	/// Object being renamed, passed back unchanged as the first callback argument.
	/// </summary>
	public object LinkedObject { get; private set; }
	/// <summary>
	/// Called with LinkedObject, then the name or first name, then the last name (null in
	/// single-field mode).
	/// </summary>
	private Action<object, string, string> ActionChange;

	/// <summary>
	/// Last committed text of each field, which InputFieldAction compares against to decide whether
	/// to play the sound.
	/// </summary>
	private string oldText0 = string.Empty;
	private string oldText1 = string.Empty;

	private bool IsNpcChange;
	
	public void ReInitDefault(Action<object, string, string> actionChange,
		object linkedObject, Vector3 position, string oldText)
	{
		ReInitBase(actionChange, linkedObject, position);

		inputField0.InputField.text = oldText;
		oldText0 = oldText;
		
		// Single-field mode hides the second field's row. Its text and oldText1 keep whatever they
		// held before.
		rectTransformIF1.gameObject.SetActive(false);
		textTitle0.text = LanguageManager.GetEntry("ui_ingame_changenamemenu_title_default");
		
		IsNpcChange = false;

		RecaluclateSize();
	}
	
	public void ReInitNpc(Action<object, string, string> actionChange,
		object linkedObject, Vector3 position, string oldText0, string oldText1)
	{
		ReInitBase(actionChange, linkedObject, position);

		inputField0.InputField.text = oldText0;
		inputField1.InputField.text = oldText1;
		
		this.oldText0 = oldText0;
		this.oldText1 = oldText1;
		
		rectTransformIF1.gameObject.SetActive(true);
		textTitle0.text = LanguageManager.GetEntry("ui_ingame_changenamemenu_title_firstname");
		textTitle1.text = LanguageManager.GetEntry("ui_ingame_changenamemenu_title_lastname");

		IsNpcChange = true;

		RecaluclateSize();
	}

	private void ReInitBase(Action<object, string, string> actionChange,
		object linkedObject, Vector3 position)
	{
		if (!isActive)
		{
			isActive = true;
		}

		ActionChange = actionChange;
		LinkedObject = linkedObject;
		
		uiShiftHider.SetPosIn(position);
		uiShiftHider.SetActive(true);
		rectTransform.anchoredPosition = position;
		// x and y become the anchored position because the Vector2 conversion drops z. z becomes
		// the height, and the width stays as it is.
		rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, position.z);
	}

	private void RecaluclateSize()
	{
	}
	
	public void ButtonActionChange()
	{
		if (!IsNpcChange)
		{
			var newName = inputField0.InputField.text;

			if (ActionChange != null)
			{
				if (!string.IsNullOrEmpty(newName))
				{
					// An empty name makes no call, but the panel still closes below, so an empty
					// submit behaves like cancel.
					ActionChange.Invoke(LinkedObject, newName, null);
				}
			}
		}
		else
		{
			var newFirstName = inputField0.InputField.text;
			var newLastName = inputField1.InputField.text;

			if (ActionChange != null)
			{
				// Both names are required. For example, "Ann" with an empty last name leaves the
				// name unchanged.
				if (!string.IsNullOrEmpty(newFirstName) && !string.IsNullOrEmpty(newLastName))
				{
					ActionChange.Invoke(LinkedObject, newFirstName, newLastName);
				}
			}
		}

		SetNull();
		AudioKeys.Play("aui_ui_click00");
	}

	public void ButtonActionCancel()
	{
		SetNull();
		AudioKeys.Play("aui_ui_click00");
	}

	public void ButtonActionClose()
	{
		SetNull();
		AudioKeys.Play("aui_ui_click00");
	}

	public void SetNull()
	{
		isActive = false;
		uiShiftHider.SetActive(false);
	}
	
	public void InputFieldCharAction0()
	{
		if (IsNpcChange)
		{
			// The limit depends on the mode: the first-name limit for NPCs and the zone limit
			// otherwise.
			inputField0.InputField.text = Settings.CLAMP_CHARS(inputField0.InputField.text,
				Settings.MAXCHARLIMIT_FIRSTNAME);
		}
		else
		{
			inputField0.InputField.text = Settings.CLAMP_CHARS(inputField0.InputField.text,
				Settings.MAXCHARLIMIT_ZONE);
		}
	}

	public void InputFieldAction0()
	{
		InputFieldCharAction0();
		
		// The sound plays only if the clamped text differs from the last committed text. For
		// example, committing "Bob" again stays silent.
		if (oldText0 != inputField0.InputField.text)
		{
			AudioKeys.Play("aui_ui_inputfield00");
		}

		oldText0 = inputField0.InputField.text;

		// Releasing focus makes IsFocused report false once editing ends.
		inputField0.InputField.DeactivateInputField();
	}
	
	public void InputFieldCharAction1()
	{
		if (IsNpcChange)
		{
			inputField1.InputField.text = Settings.CLAMP_CHARS(inputField1.InputField.text,
				Settings.MAXCHARLIMIT_LASTNAME);
		}
		else
		{
			inputField1.InputField.text = Settings.CLAMP_CHARS(inputField1.InputField.text,
				Settings.MAXCHARLIMIT_ZONE);
		}
	}
	
	public void InputFieldAction1()
	{
		InputFieldCharAction1();
		
		if (oldText1 != inputField1.InputField.text)
		{
			AudioKeys.Play("aui_ui_inputfield00");
		}

		oldText1 = inputField1.InputField.text;

		inputField1.InputField.DeactivateInputField();
	}

	public bool IsFocused()
	{
		return inputField0.InputField.isFocused || inputField1.InputField.isFocused;
	}
}
