/// <summary>
/// Named options for ad placement, size, orientation and mockup style, plus month and gender
/// values; members take the default values 0, 1, 2 and so on in order.
/// </summary>
public enum AdVerticalPosition
{
	CENTER_VERTICAL,
	TOP,
	BOTTOM
}
public enum AdHorizontalPosition
{
	CENTER_HORIZONTAL,
	LEFT,
	RIGHT
}
public enum AdSize
{
	BANNER,
	IAB_MRECT,
	IAB_BANNER,
	IAB_LEADERBOARD,
	SMART_BANNER
}
public enum AdOrientation
{
	HORIZONTAL,
	VERTICAL
}
public enum AdMockupStyle
{
	DARK,
	LIGHT
}
public enum AdMonth
{
	JANUARY,
	FEBRUARY,
	MARCH,
	APRIL,
	MAY,
	JUNE,
	JULY,
	AUGUST,
	SEPTEMBER,
	OCTOBER,
	NOVEMBER,
	DECEMBER
}
public enum AdGender
{
	UNKNOWN,
	MALE,
	FEMALE
}
