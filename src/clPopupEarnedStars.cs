/// <summary>
/// Amount shown by the earned-stars popup (popup type 7). Set by the caller just before it requests
/// the popup; clPopupManager reads it when the popup is made.
/// </summary>
public class clPopupEarnedStars
{
	public static int rewardAmount;
}
