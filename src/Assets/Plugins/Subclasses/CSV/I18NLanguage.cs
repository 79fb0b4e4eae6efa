/// <summary>
/// Lists the languages the game's text can be in, with None as zero, the default value.
/// </summary>
public enum I18NLanguage
{
	None = 0,
	English = 1,
	Korean = 2,
	Japanese = 3,
	China = 4,
}
