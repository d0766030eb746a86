using UnityEngine;

/// <summary>
/// Block of the missions list (clSubMissions.blockPrefab): the mission's text in the current
/// language and whether it is done.
/// </summary>
public class clSWBMission : clSwipeControlBlock
{
	public int missionID;

	public TextMesh txtDescription;
	public TextMesh txtDone;

	/// <summary>
	/// Slot i holds mission i, so slotID adds nothing here; neither does isLast.
	/// </summary>
	public void SetParameters(int index, int missionID, int slotID, bool isLast)
	{
		this.index = index;
		this.missionID = missionID;

		txtDescription.text = clMissionDefs.missionDefinitions[missionID].missionDesc[clGameData.pLocalization.pLanguageIdx];

		// Done as the profile holds it, the same count the menu's gauge shows.
		if (clMissionSystem.pProfilesMissionData.pStatus[missionID].pCompleted == 1)
		{
			txtDone.text = clMissionLocStrings.cMSTR_MISSION_COMPLETED[clGameData.pLocalization.pLanguageIdx];
		}
		else
		{
			txtDone.text = string.Empty;
		}
	}
}
