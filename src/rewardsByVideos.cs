/*
 * Tracks a countdown for each video bundle in PlayerPrefs under ppVids plus the bundle index, and
 * pays cash when a countdown reaches zero. Start seeds the counts on first launch, then refreshes
 * the claim and watch labels. Every resumeFromVideo call ends by calling Start again to redraw
 * them. Bundle 0 is a one-off free claim, locked by the claimer1 key. Bundles 1 and 2 need
 * repeated ad completions.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class rewardsByVideos : MonoBehaviour 
{
	[HideInInspector]
	public int[] arrayIntVids;

	public GameObject[] buttons;

	public GameObject rewarded_Dialogue;
	public Text rewarded_Cash_Text;

	public Text free_Claim_Reward_Text;


	public Text[] texts_;

	/// <summary>
	/// Key prefix: bundle i's remaining count is stored at ppVids + i, for example "ppVids1".
	/// </summary>
	string ppVids = "ppVids";
	/// <summary>
	/// Seeds the video counters, bundle 1 to 3 and bundle 2 to 6, only on first launch, while the
	/// marker key is absent.
	/// </summary>
	private void oneTimeOnly() 
	{
		string keyString = "first_time_198452";
		if(!PlayerPrefs.HasKey (keyString))
		{
			PlayerPrefs.SetInt (keyString, 10);

			PlayerPrefs.SetInt (ppVids + 1, 3);
			PlayerPrefs.SetInt (ppVids + 2, 6);
    	}

	}

	void Start()
    {
		oneTimeOnly ();

		// Slot 0 is fixed at 1 and slot 2 is never filled here, so only bundle 1's count reaches
		// the labels.
		arrayIntVids = new int[3]; 
		arrayIntVids[0] = 1;
		arrayIntVids[1] = PlayerPrefs.GetInt(ppVids + 1);


		if(!PlayerPrefs.HasKey("claimer1"))
		{	
			texts_ [0].text =  "CLAIM";
		}
		else
		{
			texts_ [0].text = "CLAIMED";
			buttons[0].GetComponent<Button> ().interactable = false;
		}
		texts_ [1].text = "WATCH " + arrayIntVids [1] + " VIDEOS";
	}
    public void functionVideo(int i)
    {
		if (i == 0) 
		{
			if (!PlayerPrefs.HasKey ("claimer1")) 
			{
				resumeFromVideo (i);
			}
		} 
		else 
		{
			watchVideoTime (i);
		}
    }
    public void watchVideoTime(int i)
    {
		// In the editor the reward is granted at once, and execution still continues to the
		// analytics log and the ad request below.
		if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor) resumeFromVideo(i);

		GVAnalyticsManager.instance.LogEvent("watch_video_to_for_cash_bundle");

		GVAdsManager.instance.ShowRewardedVideo((network, callback) => { if (network.Equals("incentivized_result_complete")) resumeFromVideo(i); });
	}
	public void resumeFromVideo(int i)
    {
		int add = cashBundlesManager.instance.cashRewards_Videos [i];
		// Decrements before checking. Bundle 1 starting at 3 goes 3→2→1→0 over three calls, and
		// the third call pays and resets it to 3.
		PlayerPrefs.SetInt (ppVids + i, PlayerPrefs.GetInt(ppVids + i) - 1);
		if (i == 0) 
		{
			PlayerPrefs.SetInt ("claimer1", 10);
			cashBundlesManager.addCash (add);
			free_Claim_Reward_Text.color = Color.grey;
			cashBundlesManager.instance.inApp_GameContent_Script.panelMain.SetActive (false);
			cashBundlesManager.instance.inApp_GameContent_Script.panelConfirmation.SetActive (true);
			cashBundlesManager.instance.inApp_GameContent_Script.confirmCash.text = "100 Cash";
			Invoke ("Disable_Rewarded_Dialogue_100", 2.5f);
		}
		if(i == 1 && PlayerPrefs.GetInt(ppVids + i) <= 0)
        {
			PlayerPrefs.SetInt(ppVids + i, 3);
			cashBundlesManager.addCash(add);
			rewarded_Dialogue.SetActive(true);
			rewarded_Cash_Text.text = add.ToString() + " Cash";
			cashBundlesManager.instance.inApp_GameContent_Script.panelMain.SetActive(false);
			Invoke("Disable_Rewarded_Dialogue_1000", 2.5f);
        }
		if (i == 2 && PlayerPrefs.GetInt(ppVids + i) <= 0) 
		{
			PlayerPrefs.SetInt(ppVids + i, 6);
			cashBundlesManager.addCash(add); 
		}
		// Rerunning Start refreshes the labels and disables the claim button once claimer1 exists.
		Start();
    }
    void Update1()
    {
    }
	void Disable_Rewarded_Dialogue_100()
    {
		rewarded_Dialogue.SetActive(false);
		cashBundlesManager.instance.Cash_Animation(100);
    }
	void Disable_Rewarded_Dialogue_1000()
    {
		rewarded_Dialogue.SetActive(false);
		cashBundlesManager.instance.Cash_Animation(1000);
	}
  
}
