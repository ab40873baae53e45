/*
 * Shop menu: opening copies the player's souls, shuffles the chest rewards and slides the menu in.
 * Souls then buy chests or go into barricade repair, which is only previewed until close. Closing
 * clears bodies, heals the barricade by 3 percent of max health per repair soul and writes the
 * remaining souls back to ScoreManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class SoulSpendMenu : SlideMenu
{
	[SerializeField] private Text _soulsIndicator;
	[SerializeField] private Text _repairIndicator;
	[SerializeField] private Text _rewardIndicator;
	
	[SerializeField] private ChestRewardConnection[] _chests;
	[SerializeField] private HealthBar _healthIndicator;
	[SerializeField] private Sprite _soulsSprite;

	[SerializeField] private AudioSource _emptyChestSound;
	[SerializeField] private AudioSource _fullChestSound;

	[SerializeField] private int _chestPrice = 15;
	[SerializeField] private int _chestPriceIncreasement = 5;
	
	private int _souls;
	private int _repairSouls;
	private float _repairIncreasement = 0.03f;

	private void UpdateIndicators()
	{
		_soulsIndicator.text = _souls.ToString();
		_repairIndicator.text = _repairSouls.ToString();
		
		float health = GameManager.CURRENT.Barricade.HealthNormal;
		
		_healthIndicator.HealthUnit = health;
		// The addition bar previews health after repair, e.g. health 0.5 with 10 repair souls
		// shows 0.8.
		_healthIndicator.AdditionUnit = health + _repairIncreasement * _repairSouls;
	}

	private void FillChest()
	{
		// Each ChestRewards value goes to one random chest, which is then removed from the pool,
		// so the three values fill the three chests without repeats.
		if (_chests.Length != 3)
		{
			Debug.Log("Invalid chest amount! 3 is the magic number!!!");
			return;
		}
		
		List<ChestRewardConnection> chests = new List<ChestRewardConnection>(_chests);
		
		foreach (ChestRewards reward in System.Enum.GetValues(typeof(ChestRewards)))
		{
			ChestRewardConnection current = chests[Random.Range(0, chests.Count)];
			chests.Remove(current);
			current.Reward = reward;

			switch (reward)
			{
				default:
					break;
					
				case ChestRewards.Nothing:
					current.RewardIconContainer.enabled = false;
					break;
				
				case ChestRewards.Weapon:
					
					// When PlayerWeapons offers no next weapon, the chest shows no icon and
					// opening it only costs souls.
					current.RewardWeapon = PlayerWeapons.CURRENT.NextWeapon;
					
					if (current.RewardWeapon != null)
					{	
						current.RewardIconContainer.enabled = true;
						current.RewardIconContainer.texture = current.RewardWeapon.Thumpnail.texture;
						current.RewardIconContainer.SetNativeSize();
					}
					else
					{
						current.RewardIconContainer.enabled = false;
					}
					
					break;
					
				case ChestRewards.Souls:
					current.RewardIconContainer.enabled = true;
					current.RewardIconContainer.texture = _soulsSprite.texture;
					current.RewardIconContainer.SetNativeSize();
					// The integer Range excludes its maximum, so a souls chest holds 5 to 9.
					current.RewardSouls = Random.Range(5, 10);
					break;
			}
		}
		
	}

	private void ChestAvailability()
	{
		bool canOpen = _souls >= _chestPrice;
		
		foreach (ChestRewardConnection chest in _chests)
		{
	        chest.Anim.SetBool("CanOpen", canOpen);
		}
	}

	public override IEnumerator Open(MenuController sender)
	{
		_souls = ScoreManager.CURRENT.Souls;
		_repairSouls = 0;
		
		_rewardIndicator.text = string.Format("Pay {0} souls for one chest", _chestPrice);
		
		UpdateIndicators();
		FillChest();
		
		yield return base.Open(sender);
		
		ChestAvailability();
	}

	public override IEnumerator Close(MenuController sender)
	{
		GameManager.CURRENT.EnemySpawn.ClearBodies();
		
		// For example, 10 repair souls heal 0.3 of MaxHealth.
		GameManager.CURRENT.Barricade.Heal(_repairIncreasement * _repairSouls * GameManager.CURRENT.Barricade.MaxHealth);
		ScoreManager.CURRENT.Souls = _souls;
		
		yield return base.Close(sender);
	}

	public void OpenChest(int index)
	{
		ChestRewardConnection c = _chests[index];
		
		// OpenChest does not check the balance itself; ChestAvailability only sets the animators'
		// CanOpen flag from it.
		_souls -= _chestPrice;
		
		switch (c.Reward)
		{
			default:
				break;
				
			case ChestRewards.Nothing:
				_rewardIndicator.text = "Unlucky chest...";
				_emptyChestSound.Play();
				break;
				
			case ChestRewards.Weapon:
				if (c.RewardWeapon != null)
				{
					// Each weapon found raises the price of later chests, e.g. from 15 to 20 with
					// the defaults.
					_chestPrice += _chestPriceIncreasement;
					c.RewardWeapon.IsUnlocked = true;
					PlayerWeapons.CURRENT.CalculateNextWeapon();
					
					_rewardIndicator.text = string.Format("Found {0}", c.RewardWeapon.Name);
					_fullChestSound.Play();
				}
				break;
				
			case ChestRewards.Souls:
				_souls += c.RewardSouls;
				UpdateIndicators();
				
				_rewardIndicator.text = string.Format("Found {0} souls!", c.RewardSouls);
				_fullChestSound.Play();
				break;
		}
		
		ChestAvailability();
		UpdateIndicators();
	}

	public void Repair_AddHour()
	{
		// Adding stops when souls run out or the previewed health reaches 1. For example, from
		// 0.95 two repair souls give 1.01, so a third is refused.
		if (_souls <= 0 || GameManager.CURRENT.Barricade.HealthNormal + _repairSouls * _repairIncreasement >= 1)
		{
			return;
		}
			
		_souls--;
		_repairSouls++;
		
		ChestAvailability();
		UpdateIndicators();	
	}

	public void Repair_RemoveHour()
	{
		if (_repairSouls <= 0)
		{
			return;
		}
			
		// Souls plus repair souls stay constant across add and remove.
		_souls++;
		_repairSouls--;

		ChestAvailability();
		UpdateIndicators();	
	}
}

[System.Serializable]
public class ChestRewardConnection
{
	public Animator Anim;
	public RawImage RewardIconContainer;
	
	public ChestRewards Reward;
	public PlayerWeapon RewardWeapon;
	public int RewardSouls;
}

public enum ChestRewards
{
	Nothing,
	Weapon,
	Souls
}
