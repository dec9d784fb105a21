/*
 * Holds combo UI references and publishes the latest awakened instance through the static self
 * field; its two private methods forward to the skill UI and the player's weapon change.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePanel : MonoBehaviour
{
	public GameObject ComboObj;

	public Image[] ComboNumImage;

	public GameObject ComboNumObj;

	private int Combo;

	public static GamePanel self;

	private void Awake()
	{
		self = this;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void SetViolent()
	{
		UIManager.Self.showSkillUI();
	}

	private void SetWeapon()
	{
		Player.Self.SetChangeWeapon();
	}
}
