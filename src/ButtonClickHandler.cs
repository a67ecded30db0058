/*
 * Declares a single parameterless click callback for objects that react to button presses.
 */
using UnityEngine;

public interface ButtonClickHandler
{
	void OnClick();
}
