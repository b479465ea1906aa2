using UnityEngine;

/// <summary>
/// Collects the name the player types for a new profile.
/// </summary>
public class AddProfileMenuComponentLogic : GraphicArchitectureComponentLogic
{
	private string _actualInputValue = string.Empty;

	public string ActualInputValue { get { return _actualInputValue; } }

	public override void Update()
	{
		base.Update();

		foreach (char c in Input.inputString)
		{
			// backspace removes the last typed character
			if (c == '\b')
			{
				if (_actualInputValue.Length > 0)
					_actualInputValue = _actualInputValue.Substring(0, _actualInputValue.Length - 1);
			}
			else
			{
				_actualInputValue += c;
			}
		}
	}
}
