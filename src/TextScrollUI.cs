/*
 * Adds nothing to UIBaseView; opening, closing and the close button all come from the base.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextScrollUI : UIBaseView
{
}
