/*
 * Builds and plays the end-of-battle report shown when this canvas is activated. OnEnable reads
 * the pending battle results from the save data, and SetControlsToData turns them into a currency
 * total and any unlocks, writes them to the save, and fills in the panels. It then starts one of
 * two coroutine paths: RunRewardsSequence counts the rewards into the navigation bar, or
 * CampaignCompleteSequence shows the campaign-complete panel first and waits for its OK button to
 * start that same rewards sequence. m_BucksRewardValue, m_GemsRewardValue and the active state of
 * the unlock and mining panels are written by SetControlsToData and read back later by the
 * sequences.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class BattleReportCanvas : MonoBehaviour
{
	/// <summary>
	/// Hidden by RunRewardsSequence and shown again only at its end, so the player cannot leave
	/// mid-animation.
	/// </summary>
	public GameObject m_OKButton;
	public GameObject m_UnlockPanel;
	public Text m_UnlockText;
	public Image m_UnlockImage;
	public Text m_UnlockRewardText;
	/// <summary>
	/// Amounts granted by the last SetControlsToData call; RunRewardsSequence subtracts them from
	/// the saved totals to recover the pre-battle values for the count-up.
	/// </summary>
	public int m_BucksRewardValue;
	public int m_GemsRewardValue;
	public GameObject m_GemsRewardPanel;
	public GameObject m_MinedPercentPanel;
	public Text m_MinedPercentText;
	public Text m_BestMinedPercentText;
	public GameObject m_NewBestLabel;
	public Text m_SummaryCrystalMinedText;
	public Text m_SummaryEnemiesKilledText;
	public Text m_SummarTimeSurvivedText;
	public GameObject m_UnlockWeaponImage;
	public Camera m_WeaponRender;

	public GameObject m_CampaignCompletePanel;
	public GameObject m_CampaignCompleteOKButton;
	public Text m_CampaignDifficultyCompleteText;
	public Text m_CampaignBonusText;
	public Text m_CampaignBonusTotalText;

	/// <summary>
	/// One-shot flag set for completed campaign levels past the first; ClickedBackBtn consumes it
	/// and clears it.
	/// </summary>
	protected bool m_ActivateMissionSystem;


	/// <summary>
	/// The campaign-complete panel starts hidden because RunRewardsSequence is the default path.
	/// The canvas then deactivates itself, so its content is built in OnEnable each time it is
	/// activated.
	/// </summary>
	void Awake()
	{
		if (m_CampaignCompletePanel)
		{
			m_CampaignCompletePanel.SetActive (false);
		}

		if (m_WeaponRender == null) {
			m_WeaponRender = FrontendManager.GetWeaponCam ().GetComponent<Camera> ();
		}

		gameObject.SetActive (false);
	}

	/// <summary>
	/// The ad is skipped only for campaign levels below GlobalDefines.ADS_START_CAMPAIGN_LEVEL;
	/// every other mode always requests one.
	/// </summary>
	void OnEnable()
	{
		PersistentData data = PersistentDataManager.GetData();
		int levelIndex = data.SelectedLevelGet();
		GameMode gameMode = data.SelectedGameModeGet();
		// Don't show ads for the Tutorial
		if (gameMode != GameMode.Campaign || (gameMode == GameMode.Campaign && levelIndex >= GlobalDefines.ADS_START_CAMPAIGN_LEVEL))
		{
			AdManager.ShowAd(OnAdManagerAdShown);
		}

		SetControlsToData();

		// Small screen
		if (Screen.height <= 639) {
			GetComponent<CanvasScaler>().screenMatchMode = CanvasScaler.ScreenMatchMode.Shrink;
		}
	}

	void Update()
	{
	}

	/// <summary>
	/// Besides returning to level select, the first back press after a qualifying campaign win
	/// starts the scouting drone reward and issues the first daily quest if the quest system is not
	/// yet active.
	/// </summary>
	public void ClickedBackBtn()
	{
		FrontendManager.PlaySound (FrontendManager.UISound.Select);
		FrontendManager.TransitionToScreen(FrontendManager.FEScreen.LevelSelect);

		if (m_ActivateMissionSystem) {
			m_ActivateMissionSystem = false;
			TimedRewardManager.ActivateScoutingDroneReward();

			if (!PersistentDataManager.GetData().DailyQuestSystemIsActive()) {
				DailyQuestCanvas.IssueFirstQuest();
			}
		}
	}

	/// <summary>
	/// Only reached on the campaign-complete path, where SetControlsToData started
	/// CampaignCompleteSequence instead of the rewards sequence, so the count-up runs here.
	/// </summary>
	public void ClickedCampaignCompleteOKBtn()
	{
		FrontendManager.PlaySound (FrontendManager.UISound.Select);
		m_CampaignCompletePanel.SetActive (false);
		StartCoroutine (RunRewardsSequence ());
	}

	void OnAdManagerAdShown(bool bSuccess)
	{

	}

	/// <summary>
	/// Does nothing if RewardsGet returns false, leaving the controls as they were. Otherwise it
	/// computes the bucks total, applies unlocks and best scores, saves, logs metrics, fills the UI
	/// and starts the matching coroutine.
	/// </summary>
	protected void SetControlsToData()
	{
		// Get the score data first.
		PersistentData data = PersistentDataManager.GetData();
		int campaignIndex, levelIndex, crystalMined, minedPercent, enemiesKilled, timeSurvived, objectivesMet, spaceBucksCollected, gemsCollected;
		bool wasComplete;
		GameMode mode;
		Difficulty diff;
		int campaignBonusRewardBucksValue = 0;
		int bonusRewardBucksValue = 0;
		bool isNewBest = false;

		// Make sure we have a valid set called before retrieving the score data since we only retrieve data from the current set.
		if (data.RewardsGet(
			out campaignIndex, out levelIndex, out wasComplete, out mode, out diff,
			out crystalMined, out minedPercent, out enemiesKilled, out timeSurvived,
			out objectivesMet, out spaceBucksCollected, out gemsCollected))
		{
			// Running bucks total; the campaign set reward is added first so every later
			// percentage bonus also multiplies it.
			int calculatedBucks = 0;
			CampaignData.Reward reward = null;
			bool campaignComplete = false;

			if (wasComplete && mode == GameMode.Campaign)
			{
				// Campaign mode: Show the reward header
				reward = CampaignData.GetReward(campaignIndex, levelIndex);

				// Started before the rewards are granted; the achievement itself fires 5 seconds
				// later.
				StartCoroutine(TriggerDelayedLevelAchievement(campaignIndex, levelIndex));

				// If we just finished the level set.
				if (data.CampaignLevelSetCurrentComplete())
				{
					// Unlock the next map.
					// Don't go past the last level
					if (levelIndex < GlobalDefines.CAMPAIGN_NUM_LEVELS)
					{
						// Advancing the selected level only below CAMPAIGN_NUM_LEVELS keeps the
						// index in range after the final level.
						data.SelectedLevelSet(levelIndex + 1);
					}

					// Grant the rewards if any
					if (reward != null)
					{
						campaignBonusRewardBucksValue = reward.m_Bucks;
						calculatedBucks += reward.m_Bucks;
					}

					// If this was the last level.  Game complete!
					if (levelIndex == GlobalDefines.CAMPAIGN_NUM_LEVELS)
					{
						Debug.Log("Campaign complete!");
						campaignComplete = true;
					}
				}
			}

			// Unlock something
			string unlockText = string.Empty;
			// The three unlock checks run in order, and each one that newly unlocks overwrites the
			// panel size, title, text and icon, so if a reward unlocks several things the last one
			// shown wins. Each branch acts only when the setter returns true, and a non-empty
			// unlockText is what later makes RunRewardsSequence show the unlock panel.
			if (reward != null)
			{
				// Weapon
				if (reward.m_StructureUnlock != StructureType.Unknown)
				{
					if( data.StructureSetUnlocked( reward.m_StructureUnlock ) )
					{
						// Modify the size of the unlock panel for the larger modal.
						m_UnlockPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(240.0f, 340.0f);
						m_UnlockWeaponImage.SetActive (true);

						// Show the weapon art
						if (m_WeaponRender)
						{
							// Destroy all the old children first
							foreach (Transform child in m_WeaponRender.transform)
							{
								// Clears any weapon model left from an earlier report before the
								// new one is created.
								GameObject.Destroy(child.gameObject);
							}

							// Create the new weapon and put it in the cam.
							int weaponIndex = EngineeringBayCanvas.GetEngineeringBayWeaponIndexFromStructureType(reward.m_StructureUnlock);
							// The prefab is loaded by index from the FEWeapons resources folder;
							// the as-cast yields null if nothing usable loads, and then no model
							// is shown.
							GameObject weaponInstance = Instantiate(Resources.Load("FEWeapons/weapon" + weaponIndex), m_WeaponRender.transform.position, Quaternion.Euler(0.0f, 0.0f, 0.0f)) as GameObject;
							if (weaponInstance != null)
							{
								// Parented to the weapon camera and placed 2.5 units along its
								// local z axis so it sits in that camera's view.
								weaponInstance.transform.parent = m_WeaponRender.transform;
								weaponInstance.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
								weaponInstance.transform.localPosition = new Vector3(0.0f, 0.0f, 2.5f);
							}
						}

						m_UnlockRewardText.text = MultiLanguageManager.GetString("Title_BR_Unlocked");
						unlockText =  TextDataManager.GetStructureNameText(reward.m_StructureUnlock);
						m_UnlockImage.sprite = FrontendManager.GetIcon(reward.m_StructureUnlock.ToString());
					}
				}

				// Station ability!
				if (reward.m_StationAbilityUnlock != StationAbilityType.Unknown)
				{
					if( data.StationAbilitySetUnlocked( reward.m_StationAbilityUnlock ) )
					{
						// Modify the size of the unlock panel for the larger modal.
						m_UnlockPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(240.0f, 160.0f);
						m_UnlockWeaponImage.SetActive (false);
						m_UnlockRewardText.text = MultiLanguageManager.GetString("Title_BR_Unlocked");
						unlockText = TextDataManager.GetStationAbilityNameText(reward.m_StationAbilityUnlock);
						m_UnlockImage.sprite = FrontendManager.GetIcon(reward.m_StationAbilityUnlock.ToString());
					}
				}

				// Endless level!
				if (reward.m_EndlessLevelUnlock >= 0)
				{
					if( data.EndlessMapSetUnlocked( reward.m_EndlessLevelUnlock ) )
					{
						// Modify the size of the unlock panel for the larger modal.
						m_UnlockPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(240.0f, 160.0f);
						m_UnlockWeaponImage.SetActive (false);
						m_UnlockRewardText.text = MultiLanguageManager.GetString("Title_BR_UnlockedMode");
						// Endless unlocks have no name lookup; the text is built from the unlocked
						// map index, e.g. 3 gives "Random 3".
						unlockText = "Random " + reward.m_EndlessLevelUnlock.ToString();
						m_UnlockImage.sprite = FrontendManager.GetIcon("Endless");
					}
				}
			}

			// Unlock Text
			m_UnlockText.text = unlockText;

			// If Endless or Holdout Modes...
			if (mode == GameMode.Endless || mode == GameMode.Protect)
			{
				// Is this the best score given the Difficulty
				isNewBest = data.EndlessMapSetBestMiningPercent(minedPercent, levelIndex, (int)diff);
				// isNewBest is reused below to show the new-best label.
				if (isNewBest) {
					Debug.Log ("New Best Mining Percent!: " + minedPercent.ToString ());
				}
			}

			// Calculate rewards.
			int crystalBucks = (int)(crystalMined * GlobalDefines.ENDLESS_REWARDS_BUCKS_CRYSTAL_MULTI);	// REWARD HOOK
			// Base bucks are crystal bucks plus objectives met plus collected bucks, on top of any
			// campaign set reward.
			calculatedBucks += crystalBucks;
			calculatedBucks += objectivesMet;
			calculatedBucks += spaceBucksCollected;

			// Protection Mode
			if (mode == GameMode.Protect)
			{
				// Bonus 30% for playing protection mode.
				bonusRewardBucksValue += (int)(calculatedBucks * GlobalDefines.ENDLESS_REWARDS_BUCKS_PROTECT_BONUS);
			}

			// Difficulty Bonuses
			bonusRewardBucksValue += (int)(calculatedBucks * GlobalDefines.DIFFICULTY_REWARD_BUCKS_BONUS[(int)diff]);
			// The protect and difficulty bonuses are both taken from the same base before it is
			// increased, then added together. Example with base 200, a protect bonus of 0.3 and a
			// difficulty bonus of 0.5: 60 + 100 = 160, giving 360.
			calculatedBucks += bonusRewardBucksValue;

			// Endless mode bonus:
			if ((mode == GameMode.Endless || mode == GameMode.Protect) && wasComplete == true) {
				// Bonus DOUBLE for endless modes win!  REWARD HOOK
				calculatedBucks += (int)(calculatedBucks * GlobalDefines.ENDLESS_REWARDS_BUCKS_VICTORY_BONUS);
				StartCoroutine(TriggerDelayedEndlessLevelAchievement(levelIndex));
			}

			// Campaign Bonus
			float campaignBonus = 0.0f;
			// Sums the completion bonus of every difficulty already completed in this campaign, in
			// any mode, and applies it last; a 0.1 sum turns 720 into 792.
			for (int i = 0; i < PersistentData.NUM_DIFFICULTIES; ++i) {
				if (data.CampaignDifficultyIsComplete(campaignIndex, i)) {
					campaignBonus += GlobalDefines.CAMPAIGN_COMPLETION_BUCKS_BONUS[i];
				}
			}
			if (campaignBonus > 0.0f) {
				calculatedBucks += (int)(calculatedBucks * campaignBonus);
			}

			// Add the rewards to the save
			data.SpaceGemsAdd(gemsCollected);
			data.SpaceBucksAdd(calculatedBucks);

			// Clear the pending rewards.
			data.RewardsClear();

			// Save when everything is done.
			PersistentDataManager.Save();

			// Add the rewards event to the metrics system
			MetricsManager.AddRewardsEvent( campaignIndex, levelIndex, diff, mode,
											campaignBonusRewardBucksValue,
											crystalBucks,
											objectivesMet,
											spaceBucksCollected,
											bonusRewardBucksValue,
											gemsCollected);

			// The tutorial goes straight back to the LevelSelect.
			if (campaignIndex == 1 && levelIndex == 0) {
				// The tutorial leaves here after granting and saving, so none of the report UI is
				// filled and no reward sequence runs.
				FrontendManager.TransitionToScreen (FrontendManager.FEScreen.LevelSelect);
				return;
			}

			// Only grant daily quests for campaign, not tutorial
			if (levelIndex >= 1 && wasComplete && mode == GameMode.Campaign) {
				m_ActivateMissionSystem = true;
			}

			// Fill out the score
			// Status
			string status;
			Color statusBkgColor;
			if( wasComplete )
			{
				status = MultiLanguageManager.GetString("Title_Success");
				statusBkgColor = new Color32(0xCE, 0xFF, 0x00, 0xFF);
			}
			else
			{
				status = MultiLanguageManager.GetString("Title_Failed");
				statusBkgColor = new Color32(0xFF, 0x00, 0x00, 0xFF);
			}

			// Found by absolute scene path rather than under this transform, unlike the text
			// controls below.
			Image statusImage = GameObject.Find("Panel/MainPanel/Panel/statusBlock").GetComponent<Image>();
			if( statusImage )
			{
				statusImage.color = statusBkgColor;
			}
			Utils.UISetTextControl(this.transform, "Panel/MainPanel/Panel/statusBlock/Text", status);

			Utils.UISetTextControl(this.transform, "Panel/MainPanel/Panel/titleBar/levelTitle", TextDataManager.GetLevelNameText( 
				campaignIndex, 
				levelIndex,
				mode));
			Utils.UISetTextControl(this.transform, "Panel/statsRewards/RewardBucksText", calculatedBucks.ToString());

			// REWARD HOOK: If this is increased then we must update the calculations above.
			Utils.UISetTextControl(this.transform, "Panel/statsRewards/RewardBucksBonusText", 
				"<color=#B9FB3CFF>+" + (int)(campaignBonus*100.0f) + "%</color>\n<size=16>" + MultiLanguageManager.GetString("Title_CampaignBonus") + "</size>");

			Utils.UISetTextControl(this.transform, "Panel/statsRewardGems/RewardGemsText", gemsCollected.ToString());

			if( m_SummaryCrystalMinedText )
			{
				m_SummaryCrystalMinedText.text = crystalMined.ToString() + " (" + minedPercent + "%)";
			}
			if( m_SummaryEnemiesKilledText )
			{
				m_SummaryEnemiesKilledText.text = enemiesKilled.ToString();
			}
			if( m_SummarTimeSurvivedText )
			{
				// Formats seconds as minutes and zero-padded seconds, e.g. 125 gives "2:05".
				int minutes = timeSurvived/60;
				m_SummarTimeSurvivedText.text = minutes.ToString() + ":" + string.Format("{0:00}", timeSurvived-minutes*60);
			}

			m_BucksRewardValue = calculatedBucks;
			m_GemsRewardValue = gemsCollected;

			// Mode specific UI
			if (mode == GameMode.Endless || mode == GameMode.Protect) {
				m_MinedPercentPanel.SetActive (true);
				m_MinedPercentText.text = minedPercent + "%";
				m_BestMinedPercentText.text = data.EndlessMapGetBestMiningPercent(levelIndex, (int)diff) + "%";
				m_NewBestLabel.SetActive (isNewBest);
			} else {
				m_MinedPercentPanel.SetActive (false);
			}

			// On campaign completion the rewards sequence is held back until
			// ClickedCampaignCompleteOKBtn.
			if (campaignComplete)
			{
				if(m_CampaignDifficultyCompleteText)
				{
					m_CampaignDifficultyCompleteText.text = diff.ToString();
				}
				if(m_CampaignBonusText)
				{
					// Indexed by the difficulty just played; diff must be within the array's
					// range.
					m_CampaignBonusText.text = ((int)(GlobalDefines.CAMPAIGN_COMPLETION_BUCKS_BONUS[(int)diff]*100f)) + "%";
				}
				if(m_CampaignBonusTotalText)
				{
					m_CampaignBonusTotalText.text = ((int)(campaignBonus*100f)) + "%";
				}
				StartCoroutine(CampaignCompleteSequence());
			}
			else 
			{
				StartCoroutine(RunRewardsSequence());
			}
		}
	}

	/// <summary>
	/// Waits 5 seconds before reporting the campaign level achievement.
	/// </summary>
	IEnumerator TriggerDelayedLevelAchievement(int campaign, int level)
	{
		// Delay this or it will appear and then next time options are touched.
		yield return new WaitForSeconds(5.0f);
		
		// Check for unlocks
		SocialManager.UnlockAchievementCampaignLevelComplete(campaign, level);
	}

	IEnumerator TriggerDelayedEndlessLevelAchievement(int level)
	{
		// Delay this or it will appear and then next time options are touched.
		yield return new WaitForSeconds(5.0f);
		
		// Check for unlocks
		SocialManager.UnlockAchievementEndlessLevelComplete(level);
	}

	/// <summary>
	/// Requires SetControlsToData to have already added the rewards to the save. The navigation bar
	/// is set back to the totals minus the rewards, then bucks and gems are counted up in turn,
	/// after which the mining panel, the unlock panel and finally the OK button appear.
	/// </summary>
	IEnumerator RunRewardsSequence()
	{
		PersistentData data = PersistentDataManager.GetData();
		int bucks = data.SpaceBucksGet();
		int gems = data.SpaceGemsGet();

		// Adjust the current currency values so that the displayed value is where it was before the battle report.
		NavigationCanvas.ForceBucksAmount(bucks - m_BucksRewardValue);
		NavigationCanvas.ForceGemsAmount(gems - m_GemsRewardValue);

		m_UnlockPanel.SetActive(false);
		bool displayMiningPercent = m_MinedPercentPanel.activeSelf;
		m_MinedPercentPanel.SetActive(false);
		m_OKButton.SetActive(false);

		yield return new WaitForSeconds(2.0f);

		Text rewardBucksText = transform.Find("Panel/statsRewards/RewardBucksText").GetComponent<Text>();
		yield return StartCoroutine(ChangeNumberTextDisplay(rewardBucksText, m_BucksRewardValue, 0, bucks - m_BucksRewardValue, bucks, true, 2.0f));
		yield return new WaitForSeconds(0.5f);

		Text rewardGemsText = transform.Find("Panel/statsRewardGems/RewardGemsText").GetComponent<Text>();
		yield return StartCoroutine(ChangeNumberTextDisplay(rewardGemsText, m_GemsRewardValue, 0, gems - m_GemsRewardValue, gems, false, 1.0f));
		yield return new WaitForSeconds(0.5f);

		if (displayMiningPercent)
		{
			m_MinedPercentPanel.SetActive(true);
			yield return new WaitForSeconds(0.5f);
		}

		// The unlock panel appears only when an unlock set its text in SetControlsToData.
		if (!string.IsNullOrEmpty(m_UnlockText.text))
		{
			FrontendManager.PlaySound (FrontendManager.UISound.NewUnlock);
			m_UnlockPanel.SetActive(true);
			yield return new WaitForSeconds(1.0f);
		}

		m_OKButton.SetActive(true);

		// Refresh runs after the count-up has forced the final totals.
		NavigationCanvas.Refresh();
	}

	/// <summary>
	/// Counts the reward text down from startNumber while moving the navigation total from
	/// totalStart to totalTarget over the given time. Halfway through a 2-second run with
	/// startNumber 300, totalStart 1000 and totalTarget 1300, the text shows 150 and the total
	/// 1150. The final values are set exactly after the loop. Nothing happens if startNumber
	/// already equals targetNumber.
	/// </summary>
	IEnumerator ChangeNumberTextDisplay(Text txt, int startNumber, int targetNumber, int totalStart, int totalTarget, bool bBucks, float time)
	{
		int CurrentValue = startNumber;
		if (CurrentValue != targetNumber)
		{
			float numTimer = time;
			while (numTimer > 0.0f)
			{
				// The text is scaled from the remaining-time fraction, so it approaches zero,
				// which is the target in both calls here.
				txt.text = ((int)(numTimer / time * CurrentValue)).ToString ();
				int targetValue = totalTarget - (int)(numTimer / time * ((float)totalTarget - (float)totalStart));
				if(bBucks)
				{
					NavigationCanvas.ForceBucksAmount(targetValue);
				}
				else
				{
					NavigationCanvas.ForceGemsAmount(targetValue);
				}
				numTimer -= Time.deltaTime;
				// Yields once per frame, so the duration follows Time.deltaTime.
				yield return null;
			}
			txt.text = targetNumber.ToString();
			if(bBucks)
			{
				NavigationCanvas.ForceBucksAmount(totalTarget);
			}
			else
			{
				NavigationCanvas.ForceGemsAmount(totalTarget);
			}
		}
	}

	/// <summary>
	/// Hides the unlock panel, then reveals the per-difficulty bonus, the total bonus and the OK
	/// button one second apart.
	/// </summary>
	IEnumerator CampaignCompleteSequence()
	{
		m_UnlockPanel.SetActive(false);
		m_CampaignCompletePanel.SetActive(true);
		m_CampaignCompleteOKButton.SetActive(false);

		// Campaign Difficulty Complete
		m_CampaignBonusText.gameObject.SetActive(false);
		m_CampaignBonusTotalText.gameObject.SetActive(false);
		
		yield return new WaitForSeconds (1f);
		m_CampaignBonusText.gameObject.SetActive(true);
		
		yield return new WaitForSeconds (1f);
		m_CampaignBonusTotalText.gameObject.SetActive(true);
		
		// Let the player begin again
		yield return new WaitForSeconds (1f);
		m_CampaignCompleteOKButton.SetActive(true);
	}
}
