/*
 * Initialises every stage button, active or not, numbering them from 1 in child order and
 * unlocking them against the current mode's charge-unlock count.
 */
using UnityEngine;

public class StageListDlg : BaseLggMenu
{

	void Start () {
		SelectStageButton[] lstButton = GetComponentsInChildren<SelectStageButton>(true);
		int nChargeUnLock = (int)TxtSetingFile.GetGameMode() == 0 ? TxtUserFile.g_nChargeUnLock : TxtUserHardModeFile.g_nChargeUnLock;
		for (int i = 0; i < lstButton.Length; i++)
		{
			lstButton[i].Init(i + 1);
			// With nChargeUnLock at 6, stages 1 to 5 unlock and stage 6 does not;
			// TxtUserHardModeFile.IsChargeUnLock() unlocks all of them in either mode. Init runs
			// first, so the lock icon is already cached.
			lstButton[i].EnableRechargeUnlock(i + 1 < nChargeUnLock || TxtUserHardModeFile.IsChargeUnLock());
		}
	}

	void OnShowUnlockDlg(int nStageID)
	{
		transform.FindChild("UnlockDlg").GetComponent<UnlockDlg>().Show(true);
	}
}
