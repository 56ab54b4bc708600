/*
 * At Start, replaces the attached label's text with its localized string and sets character
 * spacing to 8 for Chinese or Japanese system languages, 7 otherwise.
 */
using UnityEngine;

public class LocalizePlugin : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		UILabel l = GetComponent<UILabel>();
		l.text = LocalizationPlugin.getLocalString(l.text);
		
		if (Application.systemLanguage == SystemLanguage.Chinese 
		    || Application.systemLanguage == SystemLanguage.ChineseSimplified 
		    || Application.systemLanguage == SystemLanguage.ChineseTraditional 
		   )
		{
			l.spacingX = 8;
		}
		else if (Application.systemLanguage == SystemLanguage.Japanese)
		{
			l.spacingX = 8;
		}
		else {
			l.spacingX = 7;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
