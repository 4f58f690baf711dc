using System;

namespace CommonGUI
{
	/// <summary>
	/// Background fill of panels and list headers (the designer code also casts 0 and 4).
	/// </summary>
	public enum EGradientStyle
	{
		None = 0,
		Vertical = 1,
		Horizontal = 2,
		Radial = 4
	}

	public enum EControlStyles
	{
		Selectable
	}

	public enum EGridLines
	{
		None
	}

	public enum EGridLineStyles
	{
		Solid
	}

	public enum EGridTypes
	{
		Rows
	}

	public enum ESortTypes
	{
		Text
	}

	public enum ESortDirections
	{
		Ascending,
		Descending
	}

	/// <summary>
	/// AETCurrentObject: the column's text can be edited in place.
	/// </summary>
	public enum EActivatedEmbeddedTypes
	{
		None,
		AETCurrentObject
	}
}
