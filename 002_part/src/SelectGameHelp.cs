/*
 * Click toggles a help panel. Start writes a description into the Help label according to Type.
 * Arcade, Realistic, Exercises and Multiplayer use hard-coded text chosen by whether the current
 * localization is RuLocalization. Tir and Trening take their text from the localization
 * collection.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectGameHelp : MonoBehaviour
{
	/// <summary>
	/// Starts false and ignores the panel's state in the scene, so the first Click always activates
	/// the panel; a panel that is already active is left shown.
	/// </summary>
	private bool _isShowHelp;

	[SerializeField] public GameObject Panel;
	[SerializeField] public Text Help;
	[SerializeField] public SelType Type;
	public void Click()
	{
		_isShowHelp = !_isShowHelp;
		Panel.SetActive(_isShowHelp);
	}

	// Use this for initialization
	void Start()
	{
		switch (Type)
		{
			case SelType.Arcade:
				// Any localization other than RuLocalization gets the English text in the else
				// branch; the same rule holds for the next three cases.
				if (LocalizationManager.Instance.LocalizationCollection is RuLocalization)
				{
					Help.text = "Аркада. Необходимо отразить все атаки противника. Противник наступает волнами, с каждой новой атакой наращивая силы. Отсутствует баллистика. Пуля летит прямолинейно, игнорируя законы физики. Опыт не дается. Для выполнение миссии выдается 60 патронов.";
				}
				else
				{
					Help.text = "Arcade. No ballistics. You must repel the enemy's attacks.  The enemy comes in waves, with each new attack, increasing power. The bullet flies straight line, ignoring the laws of physics. The experience is not given.";
				}
			break;
			case SelType.Realistic:
				if (LocalizationManager.Instance.LocalizationCollection is RuLocalization)
				{
					Help.text = "Реалистичная баллистика. Траектория полета пули зависит от характеристик оружия, характеристик патрона, атмосферных параметров, угла расположения места цели. Сложно обнаружить цели. Враг ведет себя агрессивно, может легко обнаружить игрока после выстрела или во время передвижения.";
				}
				else
				{
					Help.text = "Realistic ballistics. The trajectory of a bullet depends on the characteristics of weapons, cartridge characteristics, atmospheric parameters. It is difficult to find the target. The enemy is aggressive, can easily detect the player after the shot, or while movable.";
				}

			break;
			case SelType.Exercises:
				if (LocalizationManager.Instance.LocalizationCollection is RuLocalization)
				{
					Help.text = "Упражнения на кучность стрельбы. Грудная фигура с кругами (10, 9, 8, 7, 6 - очков на круг) последовательно располагается на расстояниях: 50, 100, 300, 700, 1200 метров. Выдается по три патрона для стрельбы на каждой из позиций, которыми необходимо выбить не менее 25 очков. При успешной стрельбе на последней позиции выдается приз – патроны (не менее 50 штук).";
				}
				else
				{
					Help.text = "The target figure with circles (10, 9, 8, 7, 6 - points on the circle) sequentially located at distances of 50, 100, 300, 700, 1200 meters. There are three cartridges to the shooting at each position that you need to get at least 25 points. Upon successful shooting in the last position is given a prize - cartridges (at least 50 pieces).";
				}
			break;
			case SelType.Multiplayer:
				if (LocalizationManager.Instance.LocalizationCollection is RuLocalization)
				{
					Help.text = "Сетевая игра. Пригласите друга поучаствовать в дуэли. Находится в стадии тестирования. Работает по принципу создания игровых комнат, где устройство, создавшее комнату, является сервером. Количество комнат ограничено. В игре присутствует от одной до двух целей с ИИ. Даются очки исследований.";
				}
				else
				{
					Help.text = "Multiplayer.";
				}
			break;
			// These reuse String129 and String184, the same strings SelectMap.GetInfo returns for
			// the Tir and Training1 levels.
			case SelType.Tir:
				Help.text = LocalizationManager.Instance.LocalizationCollection.String129;
			break;
			case SelType.Trening:
				Help.text = LocalizationManager.Instance.LocalizationCollection.String184;
			break;
		}
	}

	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// Stored by Unity as an integer, so reordering these values changes the Type chosen in
	/// existing scenes.
	/// </summary>
	public enum SelType
	{
		Arcade,
		Realistic,
		Exercises,
		Multiplayer,
		Tir,
		Trening,
	}
}
