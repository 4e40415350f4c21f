/*
 * Loads a fixed scene on Click, chosen by the serialized TypeButton value; values not listed in
 * the switch load nothing. BackButton and NextButton inherit this Click.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseNextBack : MonoBehaviour
{
	[SerializeField] public BackNextType TypeButton;

	public void Click ()
	{
		switch (TypeButton)
		{
			case BackNextType.Help:
				SceneHelper.LoadLevel ("Help");
			break;
			case BackNextType.Wiki:
				SceneHelper.LoadLevel ("Wiki");
				break;
			// The scene name here differs from the enum name: Wiki1 loads "Wiki1Ru".
			case BackNextType.Wiki1:
				SceneHelper.LoadLevel ("Wiki1Ru");
				break;
			case BackNextType.Control1:
				SceneHelper.LoadLevel ("Control1");
				break;
			case BackNextType.Control2:
				SceneHelper.LoadLevel ("Control2");
				break;
			case BackNextType.Control3:
				SceneHelper.LoadLevel ("Control3");
				break;
			case BackNextType.Control4:
				SceneHelper.LoadLevel ("Control4");
				break;
		}
	}
}
