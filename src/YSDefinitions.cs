// Enums shared by the scripts and the data files.

/// <summary>
/// In the column order of word_data.csv; the setting panel's language dropdown follows it.
/// </summary>
public enum LanguageTypes
{
	EN, KO, JA, ZH, FR, DE, RU, AR, IT, ES, PT, IN, TR,
}

public enum CharacterCodes
{
	None,
	Boy,
	Girl,
	Grandpa,
	Grandma,
	Doctor,
	Chef,
}

public enum CharacterConditionTypes
{
	Human,
	Zombie,
}

public enum SexTypes
{
	Male,
	Female,
}

/// <summary>
/// One per chapter of the stage data, in chapter order.
/// </summary>
public enum ChapterTypes
{
	Village,
	City,
}

public enum SceneCodes
{
	LogoScene,
	InitializeScene,
	TitleScene,
	IntroScene,
	WorldMapScene,
	BattleScene,
}

public enum GAScreenCodes
{
	InitializeScreen,
	TitleScreen,
	IntroScreen,
	WorldMapScreen,
	BattleScreen,
}

public enum GACategoryCodes
{
}

public enum GAActionCodes
{
}

public enum MarketTypes
{
	GooglePlay,
	AppStore,
}

public enum SalesCountryTypes
{
	Global,
}

public enum VerticalDirections
{
	Down = -1,
	None = 0,
	Up = 1,
}

public enum HorizontalDirections
{
	Left = -1,
	None = 0,
	Right = 1,
}
