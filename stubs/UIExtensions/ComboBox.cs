// Stands in for Kender.uGUI.ComboBox (a uGUI drop-down list); the game only declares fields of this type.
using UnityEngine;

namespace Kender.uGUI
{
	public class ComboBox : MonoBehaviour
	{
	}
}
