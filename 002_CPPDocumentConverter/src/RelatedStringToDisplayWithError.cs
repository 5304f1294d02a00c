/*
 * Pairs a display string with an error icon and an underline flag, and derives a message resource
 * name and an image key from them.
 */
using System;

public sealed class RelatedStringToDisplayWithError
{
	private readonly string content;
	public readonly ErrorImage ErrorIcon;
	public readonly bool IsUnderlined;
	public RelatedStringToDisplayWithError(string content, ErrorImage errorIcon, bool isUnderlined)
	{
		this.content = content;
		ErrorIcon = errorIcon;
		IsUnderlined = isUnderlined;
	}

	public override string ToString()
	{
		return content + " (" + ErrorIcon.ToString() + ")";
	}

	/// <summary>
	/// Keeps the enum name up to its first underscore past index 0 and lowercases it. Example:
	/// CinHex gives cinhex_display_message.
	/// </summary>
	public static string GetErrorMessageName(DisplayMessage messageName)
	{
		String name = messageName.ToString();
		int index = name.IndexOf('_');
		if (index > 0)
			name = name.Substring(0, index);

		return name.ToLower() + "_display_message";
	}

	/// <summary>
	/// Note, Warning and Task prefix their key to the content; any other icon yields an empty key.
	/// </summary>
	public string ImageKey
	{
		get
		{
			switch (ErrorIcon)
			{
				case ErrorImage.Note:
					return Options.ErrorImageKeys.NOTE + content;
				case ErrorImage.Warning:
					return Options.ErrorImageKeys.WARNING + content;
				case ErrorImage.Task:
					return Options.ErrorImageKeys.TASK + content;
				default:
					return "";
			}
		}
	}
}
