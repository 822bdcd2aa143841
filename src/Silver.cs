using UnityEngine;

/// <summary>
/// Silver balance stored in PlayerPrefs, starting at 300. Each assignment saves immediately and
/// raises onValueChanged.
/// </summary>
public static class Silver 
{
	private const int startValue = 300;

	/// <summary>
	/// Starts as an empty delegate, so Invoke works with no subscribers.
	/// </summary>
	public static System.Action onValueChanged = ()=>{};
	
	public static int currentValue
	{
		get
		{
			return PlayerPrefs.GetInt("Silver.currentValue", startValue);
		}
		
		set
		{
			PlayerPrefs.SetInt("Silver.currentValue", value);
			PlayerPrefs.Save();
			onValueChanged.Invoke();
		}
	}
}
