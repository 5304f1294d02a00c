using System.Linq;
using System.Text;

using com.dorbevo.JavaToCSharpConverter;

/// <summary>
/// Holds no fields; every member is static and returns either a constant or a string assembled at
/// the moment it is read.
/// </summary>
static class HelperClassesJavaToCPlus
{
	/// <summary>
	/// Derives a helper class name by appending "Helper" to the given enum name, so "Color" gives
	/// "ColorHelper"; a null enumName yields just "Helper", since C# concatenation treats null as
	/// an empty string.
	/// </summary>
	public static string EnumHelperClassName(string enumName)
	{
		return enumName + "Helper";
	}

	/// <summary>
	/// Returns a constant .h file name; unlike the other helpers, this class supplies no class-name
	/// or text property to go with it.
	/// </summary>
	public static string ExceptionHelperFileName
	{
		get
		{
			return "exceptionhelper.h";
		}
	}

	/// <summary>
	/// Spliced into BankersRoundingHelperClassText, so renaming it here also renames the emitted
	/// C++ class.
	/// </summary>
	public static string BankersRoundingHelperClassName
	{
		get
		{
			return "BankersRounding";
		}
	}

	/// <summary>
	/// Header file name for the rounding helper. It is a separate constant, not derived from the
	/// class name, so the two must be changed separately.
	/// </summary>
	public static string BankersRoundingHelperClassFileName
	{
		get
		{
			return "bankersrounding.h";
		}
	}

	public static string BankersRoundingHelperClassText
	{
		get
		{
			// The emitted round() saves the caller's floating-point rounding mode with fegetround,
			// switches to FE_TONEAREST, rounds with std::rint and only then restores the saved
			// mode, because rint obeys whatever mode is current. Exact halves go to the even
			// neighbour: 2.5 becomes 2.0, 3.5 becomes 4.0 and -2.5 becomes -2.0, while 2.6 becomes
			// 3.0.
			return @"//----------------------------------------------------------------------------------------
//	Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + @" Example Code Vendor, Ltd.
//	This class can be used by anyone provided that the copyright notice remains intact.
//
//	This class is used to perform bankers' rounding in C++.
//----------------------------------------------------------------------------------------
#include <cfenv>
#include <cmath>

class " + BankersRoundingHelperClassName + @"
{
public:
	static double round(double value)
	{
		int currentRoundingMode = std::fegetround();
		std::fesetround(FE_TONEAREST);
		double returnValue = std::rint(value);
		std::fesetround(currentRoundingMode);
		return returnValue;
	}
};";
		}
	}

	/// <summary>
	/// Constant header name for the Closeable interface.
	/// </summary>
	public static string CloseableInterfaceFileName
	{
		get
		{
			return "closeable_interface.h";
		}
	}

	/// <summary>
	/// Spliced into CloseableInterfaceClassText as the name of the emitted C++ class.
	/// </summary>
	public static string CloseableInterfaceClassName
	{
		get
		{
			return "Closeable";
		}
	}

	/// <summary>
	/// Emits only an abstract class with one pure virtual close(), without the banner or any
	/// includes. Any C++ class deriving from it must override close() before it can be
	/// instantiated.
	/// </summary>
	public static string CloseableInterfaceClassText
	{
		get
		{
			return @"class " + CloseableInterfaceClassName + @"
{
public:
	virtual void close() = 0;
};";
		}
	}

	/// <summary>
	/// Shared by both string helper texts, so generated calls name the same class whichever variant
	/// is emitted.
	/// </summary>
	public static string StringHelperClassName
	{
		get
		{
			return "StringHelper";
		}
	}

	/// <summary>
	/// One header name serves both the u16string and wstring variants, so the two are alternatives
	/// for the same file rather than companions.
	/// </summary>
	public static string StringHelperClassFileName
	{
		get
		{
			return "stringhelper.h";
		}
	}

	/// <summary>
	/// String helper variant for output that uses std::u16string. Wherever it needs stream
	/// formatting or splitting, it converts to a UTF-8 narrow string with std::wstring_convert and
	/// codecvt_utf8_utf16, works on that, then converts the result back to UTF-16.
	/// </summary>
	public static string StringHelperClassTextForU16StringOption
	{
		// The emitted replace resumes its search after the inserted text, so replacing "a" with
		// "aa" in "aa" gives "aaaa" instead of matching the new characters again. split converts
		// the source to UTF-8, breaks it with std::getline on the delimiter narrowed to a char,
		// and converts each piece back. getline keeps inner empty pieces but yields none after a
		// trailing delimiter, so "a,,b," gives "a", "", "b".
		get
		{
			// Inside this verbatim literal a doubled quote emits one quote and backslashes are not
			// C# escapes, so u"" \t\n\r\v\f"" reaches the C++ compiler as u" \t\n\r\v\f". The
			// emitted trimStart erases up to the first character not in trimChars; when every
			// character is trimmed, find_first_not_of returns npos and the whole string is erased.
			// trimEnd erases from find_last_not_of plus one; for an all-blank string npos plus one
			// wraps to 0, which also leaves an empty string.
			return @"//----------------------------------------------------------------------------------------
//	Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + @" Example Code Vendor, Ltd.
//	This class can be used by anyone provided that the copyright notice remains intact.
//
//	This class is used to replace some string methods, including
//	conversions to or from strings.
//----------------------------------------------------------------------------------------
#include <string>
#include <sstream>
#include <vector>
#include <stdexcept>
#include <cctype>
#include <algorithm>
#include <codecvt>

class " + StringHelperClassName + @"
{
public:
	static std::u16string toLower(std::u16string source)
	{
		std::transform(source.begin(), source.end(), source.begin(), [](unsigned char c){ return std::tolower(c); });
		return source;
	}

	static std::u16string toUpper(std::u16string source)
	{
		std::transform(source.begin(), source.end(), source.begin(), [](unsigned char c){ return std::toupper(c); });
		return source;
	}

	static std::u16string trimStart(std::u16string source, const std::u16string &trimChars = u"" \t\n\r\v\f"")
	{
		return source.erase(0, source.find_first_not_of(trimChars));
	}

	static std::u16string trimEnd(std::u16string source, const std::u16string &trimChars = u"" \t\n\r\v\f"")
	{
		return source.erase(source.find_last_not_of(trimChars) + 1);
	}

	static std::u16string trim(std::u16string source, const std::u16string &trimChars = u"" \t\n\r\v\f"")
	{
		return trimStart(trimEnd(source, trimChars), trimChars);
	}

	static std::u16string replace(std::u16string source, const std::u16string &find, const std::u16string &replace)
	{
		std::size_t pos = 0;
		while ((pos = source.find(find, pos)) != std::u16string::npos)
		{
			source.replace(pos, find.length(), replace);
			pos += replace.length();
		}
		return source;
	}

	static bool startsWith(const std::u16string &source, const std::u16string &value)
	{
		if (source.length() < value.length())
			return false;
		else
			return source.compare(0, value.length(), value) == 0;
	}

	static bool endsWith(const std::u16string &source, const std::u16string &value)
	{
		if (source.length() < value.length())
			return false;
		else
			return source.compare(source.length() - value.length(), value.length(), value) == 0;
	}

	static std::vector<std::u16string> split(const std::u16string& source, char16_t delimiter)
	{
		std::wstring_convert<std::codecvt_utf8_utf16<char16_t>, char16_t> convert;
		std::string stdstring = convert.to_bytes(source);
		std::vector<std::u16string> output;
		std::istringstream ss(stdstring);
		std::string nextItem;
		char charDelimiter(delimiter);

		while (std::getline(ss, nextItem, charDelimiter))
		{
			std::u16string convertedString = convert.from_bytes(nextItem);
			output.push_back(convertedString);
		}

		return output;
	}

	template<typename T>
	static std::u16string toString(const T& subject)
	{
		std::ostringstream ss;
		ss << subject;
		std::wstring_convert<std::codecvt_utf8_utf16<char16_t>, char16_t> convert;
		return convert.from_bytes(ss.str());
	}

	template<typename T>
	static T fromString(const std::u16string &subject)
	{
		std::wstring_convert<std::codecvt_utf8_utf16<char16_t>, char16_t> convert;
		std::istringstream ss(convert.to_bytes(subject));
		T target;
		ss >> target;
		return target;
	}

	static bool isEmptyOrWhiteSpace(const std::u16string &source)
	{
		if (source.length() == 0)
			return true;
		else
		{
			for (std::size_t index = 0; index < source.length(); index++)
			{
				if (!std::isspace(source[index]))
					return false;
			}

			return true;
		}
	}

	template<typename T>
	static std::u16string formatSimple(const std::u16string &input, T arg1)
	{
		std::ostringstream ss;
		std::size_t lastFormatChar = std::u16string::npos;
		std::size_t percent = std::u16string::npos;
		while ((percent = input.find(u'%', percent + 1)) != std::u16string::npos)
		{
			if (percent + 1 < input.length())
			{
				if (input[percent + 1] == u'%')
				{
					percent++;
					continue;
				}

				std::size_t formatEnd = std::u16string::npos;
				std::u16string index;
				for (std::size_t i = percent + 1; i < input.length(); i++)
				{
					if (input[i] == u's')
					{
						index = u""1"";
						formatEnd = i;
						break;
					}
					else if (input[i] == u'$' && i + 1 < input.length() && input[i + 1] == u's')
					{
						index = input.substr(percent + 1, i - percent - 1);
						formatEnd = i + 1;
						break;
					}
					else if (!std::isdigit(input[i]))
						break;					
				}

				if (formatEnd != std::u16string::npos)
				{
					ss << input.substr(lastFormatChar + 1, percent - lastFormatChar - 1);
					lastFormatChar = formatEnd;

					if (index == u""1"")
						ss << arg1;
					else
						throw std::runtime_error(""Only simple positional format specifiers are handled by the 'formatSimple' helper method."");
				}
			}
		}

		if (lastFormatChar + 1 < input.length())
			ss << input.substr(lastFormatChar + 1);

		std::wstring_convert<std::codecvt_utf8_utf16<char16_t>, char16_t> convert;
		return convert.from_bytes(ss.str());
	}

	template<typename T1, typename T2>
	static std::u16string formatSimple(const std::u16string &input, T1 arg1, T2 arg2)
	{
		std::ostringstream ss;
		std::size_t lastFormatChar = std::u16string::npos;
		std::size_t percent = std::u16string::npos;
		while ((percent = input.find(u'%', percent + 1)) != std::u16string::npos)
		{
			if (percent + 1 < input.length())
			{
				if (input[percent + 1] == u'%')
				{
					percent++;
					continue;
				}

				std::size_t formatEnd = std::u16string::npos;
				std::u16string index;
				for (std::size_t i = percent + 1; i < input.length(); i++)
				{
					if (input[i] == u's')
					{
						index = u""1"";
						formatEnd = i;
						break;
					}
					else if (input[i] == u'$' && i + 1 < input.length() && input[i + 1] == u's')
					{
						index = input.substr(percent + 1, i - percent - 1);
						formatEnd = i + 1;
						break;
					}
					else if (!std::isdigit(input[i]))
						break;					
				}

				if (formatEnd != std::u16string::npos)
				{
					ss << input.substr(lastFormatChar + 1, percent - lastFormatChar - 1);
					lastFormatChar = formatEnd;

					if (index == u""1"")
						ss << arg1;
					else if (index == u""2"")
						ss << arg2;
					else
						throw std::runtime_error(""Only simple positional format specifiers are handled by the 'formatSimple' helper method."");
				}
			}
		}

		if (lastFormatChar + 1 < input.length())
			ss << input.substr(lastFormatChar + 1);

		std::wstring_convert<std::codecvt_utf8_utf16<char16_t>, char16_t> convert;
		return convert.from_bytes(ss.str());
	}

	template<typename T1, typename T2, typename T3>
	static std::u16string formatSimple(const std::u16string &input, T1 arg1, T2 arg2, T3 arg3)
	{
		std::ostringstream ss;
		std::size_t lastFormatChar = std::u16string::npos;
		std::size_t percent = std::u16string::npos;
		while ((percent = input.find(u'%', percent + 1)) != std::u16string::npos)
		{
			if (percent + 1 < input.length())
			{
				if (input[percent + 1] == u'%')
				{
					percent++;
					continue;
				}

				std::size_t formatEnd = std::u16string::npos;
				std::u16string index;
				for (std::size_t i = percent + 1; i < input.length(); i++)
				{
					if (input[i] == u's')
					{
						index = u""1"";
						formatEnd = i;
						break;
					}
					else if (input[i] == u'$' && i + 1 < input.length() && input[i + 1] == u's')
					{
						index = input.substr(percent + 1, i - percent - 1);
						formatEnd = i + 1;
						break;
					}
					else if (!std::isdigit(input[i]))
						break;					
				}

				if (formatEnd != std::u16string::npos)
				{
					ss << input.substr(lastFormatChar + 1, percent - lastFormatChar - 1);
					lastFormatChar = formatEnd;

					if (index == u""1"")
						ss << arg1;
					else if (index == u""2"")
						ss << arg2;
					else if (index == u""3"")
						ss << arg3;
					else
						throw std::runtime_error(""Only simple positional format specifiers are handled by the 'formatSimple' helper method."");
				}
			}
		}

		if (lastFormatChar + 1 < input.length())
			ss << input.substr(lastFormatChar + 1);

		std::wstring_convert<std::codecvt_utf8_utf16<char16_t>, char16_t> convert;
		return convert.from_bytes(ss.str());
	}
};";
		}
	}

	/// <summary>
	/// The same helper for std::wstring output. Its streams are wide, so toString, fromString and
	/// formatSimple need no UTF conversion, and split reads a wistringstream with the wide
	/// delimiter directly. It adds a formatSimple overload that takes a vector of arguments, plus
	/// wstring_to_string, which converts to UTF-8 through codecvt_utf8&lt;wchar_t&gt;.
	/// </summary>
	public static string StringHelperClassText
	{
		// In both string variants, startsWith and endsWith return false before comparing when
		// value is longer than source. Without that guard, the start offset in endsWith,
		// source.length() - value.length(), would wrap around as an unsigned size_t.
		// isEmptyOrWhiteSpace is true for an empty string and otherwise only when std::isspace
		// accepts every character.
		get
		{
			// Every formatSimple scans for '%' with percent and lastFormatChar starting at npos,
			// so adding one wraps to 0. A '%%' pair is stepped over. Digits followed by '$s' pick
			// a 1-based argument, a bare '%s' always picks argument 1, and any other form stays as
			// literal text. For example, "a%2$s-%s" with (X, Y) writes "a" then Y, then "-" then
			// X, giving "aY-X". An index beyond the overload's arguments throws
			// std::runtime_error, while the vector overload reads args[stoi(index) - 1].
			return @"//----------------------------------------------------------------------------------------
//	Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + @" Example Code Vendor, Ltd.
//	This class can be used by anyone provided that the copyright notice remains intact.
//
//	This class is used to replace some string methods, including
//	conversions to or from strings.
//----------------------------------------------------------------------------------------
#include <string>
#include <sstream>
#include <vector>
#include <stdexcept>
#include <cctype>
#include <algorithm>
#include <codecvt>

class " + StringHelperClassName + @"
{
public:
	static std::wstring toLower(std::wstring source)
	{
		std::transform(source.begin(), source.end(), source.begin(), [](unsigned char c){ return std::tolower(c); });
		return source;
	}

	static std::wstring toUpper(std::wstring source)
	{
		std::transform(source.begin(), source.end(), source.begin(), [](unsigned char c){ return std::toupper(c); });
		return source;
	}

	static std::wstring trimStart(std::wstring source, const std::wstring &trimChars = L"" \t\n\r\v\f"")
	{
		return source.erase(0, source.find_first_not_of(trimChars));
	}

	static std::wstring trimEnd(std::wstring source, const std::wstring &trimChars = L"" \t\n\r\v\f"")
	{
		return source.erase(source.find_last_not_of(trimChars) + 1);
	}

	static std::wstring trim(std::wstring source, const std::wstring &trimChars = L"" \t\n\r\v\f"")
	{
		return trimStart(trimEnd(source, trimChars), trimChars);
	}

	static std::wstring replace(std::wstring source, const std::wstring &find, const std::wstring &replace)
	{
		std::size_t pos = 0;
		while ((pos = source.find(find, pos)) != std::wstring::npos)
		{
			source.replace(pos, find.length(), replace);
			pos += replace.length();
		}
		return source;
	}

	static bool startsWith(const std::wstring &source, const std::wstring &value)
	{
		if (source.length() < value.length())
			return false;
		else
			return source.compare(0, value.length(), value) == 0;
	}

	static bool endsWith(const std::wstring &source, const std::wstring &value)
	{
		if (source.length() < value.length())
			return false;
		else
			return source.compare(source.length() - value.length(), value.length(), value) == 0;
	}

	static std::vector<std::wstring> split(const std::wstring &source, wchar_t delimiter)
	{
		std::vector<std::wstring> output;
		std::wistringstream ss(source);
		std::wstring nextItem;

		while (std::getline(ss, nextItem, delimiter))
		{
			output.push_back(nextItem);
		}

		return output;
	}

	template<typename T>
	static std::wstring toString(const T &subject)
	{
		std::wostringstream ss;
		ss << subject;
		return ss.str();
	}

	template<typename T>
	static T fromString(const std::wstring &subject)
	{
		std::wistringstream ss(subject);
		T target;
		ss >> target;
		return target;
	}

	static bool isEmptyOrWhiteSpace(const std::wstring &source)
	{
		if (source.length() == 0)
			return true;
		else
		{
			for (std::size_t index = 0; index < source.length(); index++)
			{
				if (!std::isspace(source[index]))
					return false;
			}

			return true;
		}
	}

	template<typename T>
	static std::wstring formatSimple(const std::wstring &input, T arg)
	{
		std::wostringstream ss;
		std::size_t lastFormatChar = std::wstring::npos;
		std::size_t percent = std::wstring::npos;
		while ((percent = input.find(L'%', percent + 1)) != std::wstring::npos)
		{
			if (percent + 1 < input.length())
			{
				if (input[percent + 1] == L'%')
				{
					percent++;
					continue;
				}

				std::size_t formatEnd = std::wstring::npos;
				std::wstring index;
				for (std::size_t i = percent + 1; i < input.length(); i++)
				{
					if (input[i] == L's')
					{
						index = L""1"";
						formatEnd = i;
						break;
					}
					else if (input[i] == L'$' && i + 1 < input.length() && input[i + 1] == L's')
					{
						index = input.substr(percent + 1, i - percent - 1);
						formatEnd = i + 1;
						break;
					}
					else if (!std::isdigit(input[i]))
						break;					
				}

				if (formatEnd != std::wstring::npos)
				{
					ss << input.substr(lastFormatChar + 1, percent - lastFormatChar - 1);
					lastFormatChar = formatEnd;

					if (index == L""1"")
						ss << arg;
					else
						throw std::runtime_error(""Only simple positional format specifiers are handled by the 'formatSimple' helper method."");
				}
			}
		}

		if (lastFormatChar + 1 < input.length())
			ss << input.substr(lastFormatChar + 1);

		return ss.str();
	}

	template<typename T>
	static std::wstring formatSimple(const std::wstring &input, const std::vector<T> &args)
	{
		std::wostringstream ss;
		std::size_t lastFormatChar = std::wstring::npos;
		std::size_t percent = std::wstring::npos;
		while ((percent = input.find(L'%', percent + 1)) != std::wstring::npos)
		{
			if (percent + 1 < input.length())
			{
				if (input[percent + 1] == L'%')
				{
					percent++;
					continue;
				}

				std::size_t formatEnd = std::wstring::npos;
				std::wstring index;
				for (std::size_t i = percent + 1; i < input.length(); i++)
				{
					if (input[i] == L's')
					{
						index = L""1"";
						formatEnd = i;
						break;
					}
					else if (input[i] == L'$' && i + 1 < input.length() && input[i + 1] == L's')
					{
						index = input.substr(percent + 1, i - percent - 1);
						formatEnd = i + 1;
						break;
					}
					else if (!std::isdigit(input[i]))
						break;					
				}

				if (formatEnd != std::wstring::npos)
				{
					ss << input.substr(lastFormatChar + 1, percent - lastFormatChar - 1);
					lastFormatChar = formatEnd;
					ss << args[std::stoi(index) - 1];
				}
			}
		}

		if (lastFormatChar + 1 < input.length())
			ss << input.substr(lastFormatChar + 1);

		return ss.str();
	}

	template<typename T1, typename T2>
	static std::wstring formatSimple(const std::wstring &input, T1 arg1, T2 arg2)
	{
		std::wostringstream ss;
		std::size_t lastFormatChar = std::wstring::npos;
		std::size_t percent = std::wstring::npos;
		while ((percent = input.find(L'%', percent + 1)) != std::wstring::npos)
		{
			if (percent + 1 < input.length())
			{
				if (input[percent + 1] == L'%')
				{
					percent++;
					continue;
				}

				std::size_t formatEnd = std::wstring::npos;
				std::wstring index;
				for (std::size_t i = percent + 1; i < input.length(); i++)
				{
					if (input[i] == L's')
					{
						index = L""1"";
						formatEnd = i;
						break;
					}
					else if (input[i] == L'$' && i + 1 < input.length() && input[i + 1] == L's')
					{
						index = input.substr(percent + 1, i - percent - 1);
						formatEnd = i + 1;
						break;
					}
					else if (!std::isdigit(input[i]))
						break;					
				}

				if (formatEnd != std::wstring::npos)
				{
					ss << input.substr(lastFormatChar + 1, percent - lastFormatChar - 1);
					lastFormatChar = formatEnd;

					if (index == L""1"")
						ss << arg1;
					else if (index == L""2"")
						ss << arg2;
					else
						throw std::runtime_error(""Only simple positional format specifiers are handled by the 'formatSimple' helper method."");
				}
			}
		}

		if (lastFormatChar + 1 < input.length())
			ss << input.substr(lastFormatChar + 1);

		return ss.str();
	}

	template<typename T1, typename T2, typename T3>
	static std::wstring formatSimple(const std::wstring &input, T1 arg1, T2 arg2, T3 arg3)
	{
		std::wostringstream ss;
		std::size_t lastFormatChar = std::wstring::npos;
		std::size_t percent = std::wstring::npos;
		while ((percent = input.find(L'%', percent + 1)) != std::wstring::npos)
		{
			if (percent + 1 < input.length())
			{
				if (input[percent + 1] == L'%')
				{
					percent++;
					continue;
				}

				std::size_t formatEnd = std::wstring::npos;
				std::wstring index;
				for (std::size_t i = percent + 1; i < input.length(); i++)
				{
					if (input[i] == L's')
					{
						index = L""1"";
						formatEnd = i;
						break;
					}
					else if (input[i] == L'$' && i + 1 < input.length() && input[i + 1] == L's')
					{
						index = input.substr(percent + 1, i - percent - 1);
						formatEnd = i + 1;
						break;
					}
					else if (!std::isdigit(input[i]))
						break;					
				}

				if (formatEnd != std::wstring::npos)
				{
					ss << input.substr(lastFormatChar + 1, percent - lastFormatChar - 1);
					lastFormatChar = formatEnd;

					if (index == L""1"")
						ss << arg1;
					else if (index == L""2"")
						ss << arg2;
					else if (index == L""3"")
						ss << arg3;
					else
						throw std::runtime_error(""Only simple positional format specifiers are handled by the 'formatSimple' helper method."");
				}
			}
		}

		if (lastFormatChar + 1 < input.length())
			ss << input.substr(lastFormatChar + 1);

		return ss.str();
	}

	static std::string wstring_to_string(const std::wstring& wstr)
	{
		return std::wstring_convert<std::codecvt_utf8<wchar_t>, wchar_t>().to_bytes(wstr);
	}
};";
		}
	}

	/// <summary>
	/// Spliced into both filesystem helper texts as the C++ class name.
	/// </summary>
	public static string FileSystemHelperClassName
	{
		get
		{
			return "FileSystem";
		}
	}

	/// <summary>
	/// Header name shared by the wstring and u16string filesystem variants.
	/// </summary>
	public static string FileSystemHelperClassFileName
	{
		get
		{
			return "examplevendor_filesystem.h";
		}
	}

	/// <summary>
	/// Wraps std::filesystem for wide-string paths. Each public method turns its argument into a
	/// std::filesystem::path through the private pathFromString, which builds the path from a
	/// pointer to the string's first character up to its terminating null, and then hands the path
	/// to the library.
	/// </summary>
	public static string FileSystemHelperClassText
	{
		get
		{
			// Path results use the generic_ forms, so separators come back as '/': for
			// "dir/sub/file.txt", getFileName gives "file.txt" and getDirectoryName gives
			// "dir/sub". fileExists is true only for regular files and directoryExists only for
			// directories, while pathExists accepts either. createDirectory makes a single level
			// through create_directory. preferredSeparator returns the platform's native
			// separator, which can differ from the '/' in returned strings.
			return @"//----------------------------------------------------------------------------------------
//	Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + @" Example Code Vendor, Ltd.
//	This class can be used by anyone provided that the copyright notice remains intact.
//
//	This class is used to replace some Java file and folder method calls
//	with std::filesystem method calls.
//----------------------------------------------------------------------------------------
#include <string>
#include <filesystem>

class " + FileSystemHelperClassName + @"
{
public:
	static void createDirectory(const std::wstring &path)
	{
		std::filesystem::create_directory(pathFromString(path));
	}

	static bool pathExists(const std::wstring &path)
	{
		return std::filesystem::exists(pathFromString(path));
	}

	static bool fileExists(const std::wstring &path)
	{
		return std::filesystem::is_regular_file(pathFromString(path));
	}

	static bool directoryExists(const std::wstring &path)
	{
		return std::filesystem::is_directory(pathFromString(path));
	}

	static std::wstring getFullPath(const std::wstring &path)
	{
		return std::filesystem::absolute(pathFromString(path)).generic_wstring();
	}

	static std::wstring getFileName(const std::wstring &path)
	{
		return std::filesystem::path(pathFromString(path)).filename().generic_wstring();
	}

	static std::wstring getDirectoryName(const std::wstring &path)
	{
		return std::filesystem::path(pathFromString(path)).parent_path().generic_wstring();
	}

	static wchar_t preferredSeparator()
	{
		return std::filesystem::path::preferred_separator;
	}

private:
	static std::filesystem::path pathFromString(const std::wstring &path)
	{
		return std::filesystem::path(&path[0]);
	}
};";
		}
	}

	/// <summary>
	/// The same filesystem wrapper for std::u16string paths.
	/// </summary>
	public static string FileSystemHelperClassTextForU16StringOption
	{
		get
		{
			// Results are produced with generic_u16string, and preferredSeparator returns the
			// native separator as a char16_t, so the rules for the wide variant apply unchanged.
			return @"//----------------------------------------------------------------------------------------
//	Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + @" Example Code Vendor, Ltd.
//	This class can be used by anyone provided that the copyright notice remains intact.
//
//	This class is used to replace some Java file and folder method calls
//	with std::filesystem method calls.
//----------------------------------------------------------------------------------------
#include <string>
#include <filesystem>

class " + FileSystemHelperClassName + @"
{
public:
	static void createDirectory(const std::u16string &path)
	{
		std::filesystem::create_directory(pathFromString(path));
	}

	static bool pathExists(const std::u16string &path)
	{
		return std::filesystem::exists(pathFromString(path));
	}

	static bool fileExists(const std::u16string &path)
	{
		return std::filesystem::is_regular_file(pathFromString(path));
	}

	static bool directoryExists(const std::u16string &path)
	{
		return std::filesystem::is_directory(pathFromString(path));
	}

	static std::u16string getFullPath(const std::u16string &path)
	{
		return std::filesystem::absolute(pathFromString(path)).generic_u16string();
	}

	static std::u16string getFileName(const std::u16string &path)
	{
		return std::filesystem::path(pathFromString(path)).filename().generic_u16string();
	}

	static std::u16string getDirectoryName(const std::u16string &path)
	{
		return std::filesystem::path(pathFromString(path)).parent_path().generic_u16string();
	}

	static char16_t preferredSeparator()
	{
		return std::filesystem::path::preferred_separator;
	}

private:
	static std::filesystem::path pathFromString(const std::u16string &path)
	{
		return std::filesystem::path(&path[0]);
	}
};";
		}
	}

	/// <summary>
	/// Spliced into VectorHelperClassText as the name of the emitted C++ class.
	/// </summary>
	public static string VectorHelperClassName
	{
		get
		{
			return "VectorHelper";
		}
	}

	/// <summary>
	/// Constant header name for the vector helper.
	/// </summary>
	public static string VectorHelperClassFileName
	{
		get
		{
			return "vectorhelper.h";
		}
	}

	public static string VectorHelperClassText
	{
		get
		{
			// indexOf runs std::find from the front and turns the iterator into a position with
			// std::distance, returning -1 when the item is absent. lastIndexOf searches with
			// reverse iterators, and std::distance(it, rend()) - 1 converts the reverse position
			// back to a forward index. For {5, 7, 5} and item 5, the match is at rbegin, the
			// distance to rend is 3, and the result is 2. Both compare with operator==.
			return @"//----------------------------------------------------------------------------------------
//	Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + @" Example Code Vendor, Ltd.
//	This class can be used by anyone provided that the copyright notice remains intact.
//
//	This class is used to assist conversion of lists to vectors.
//----------------------------------------------------------------------------------------
#include <vector>
#include <algorithm>

class " + VectorHelperClassName + @"
{
public:
	template<typename T>
	static int indexOf(std::vector<T> &list, T item)
	{
		typename std::vector<T>::iterator it = std::find(list.begin(), list.end(), item);
		if (it != list.end())
			return std::distance(list.begin(), it);
		else
			return -1;
	}

	template<typename T>
	static int lastIndexOf(std::vector<T> &list, T item)
	{
		typename std::vector<T>::reverse_iterator it = std::find(list.rbegin(), list.rend(), item);
		if (it != list.rend())
			return std::distance(it, list.rend()) - 1;
		else
			return -1;
	}
};";
		}
	}

	/// <summary>
	/// Spliced in as the C++ class name. The emitted constructors are written literally as
	/// StringBuilder, so they match the class only while this property returns that same name.
	/// </summary>
	public static string StringBuilderHelperClassName
	{
		get
		{
			return "StringBuilder";
		}
	}

	/// <summary>
	/// Constant header name shared by both string-builder variants.
	/// </summary>
	public static string StringBuilderHelperClassFileName
	{
		get
		{
			return "stringbuilder.h";
		}
	}

	/// <summary>
	/// Emits a mutable wrapper around a single std::wstring, privateString. Its mutators return
	/// this, so calls can be chained with -&gt;.
	/// </summary>
	public static string StringBuilderHelperClassText
	{
		get
		{
			// append and insert each have an exact std::wstring overload and a template that first
			// converts the value through the private static toString, which streams it into a
			// wostringstream. remove and replace take a start and an exclusive end and act on end
			// - start characters: on "abcde", remove(1, 3) leaves "ade" and replace(1, 3, "XY")
			// gives "aXYde". setLength truncates or pads with null characters. The capacity
			// constructor and ensureCapacity only reserve storage and leave the length at 0.
			return @"//----------------------------------------------------------------------------------------
//	Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + @" Example Code Vendor, Ltd.
//	This class can be used by anyone provided that the copyright notice remains intact.
//
//	This class is used to replace the Java StringBuilder in C++.
//----------------------------------------------------------------------------------------
#include <string>
#include <sstream>

class " + StringBuilderHelperClassName + @"
{
private:
	std::wstring privateString;

public:
	StringBuilder()
	{
	}

	StringBuilder(const std::wstring &initialString)
	{
		privateString = initialString;
	}

	StringBuilder(std::size_t capacity)
	{
		ensureCapacity(capacity);
	}

	wchar_t charAt(std::size_t index)
	{
		return privateString[index];
	}

	StringBuilder *append(const std::wstring &toAppend)
	{
		privateString += toAppend;
		return this;
	}

	template<typename T>
	StringBuilder *append(const T &toAppend)
	{
		privateString += toString(toAppend);
		return this;
	}

	StringBuilder *insert(std::size_t position, const std::wstring &toInsert)
	{
		privateString.insert(position, toInsert);
		return this;
	}

	template<typename T>
	StringBuilder *insert(std::size_t position, const T &toInsert)
	{
		privateString.insert(position, toString(toInsert));
		return this;
	}

	std::wstring toString()
	{
		return privateString;
	}

	std::size_t length()
	{
		return privateString.length();
	}

	void setLength(std::size_t newLength)
	{
		privateString.resize(newLength);
	}

	std::size_t capacity()
	{
		return privateString.capacity();
	}

	void ensureCapacity(std::size_t minimumCapacity)
	{
		privateString.reserve(minimumCapacity);
	}

	StringBuilder *remove(std::size_t start, std::size_t end)
	{
		privateString.erase(start, end - start);
		return this;
	}

	StringBuilder *replace(std::size_t start, std::size_t end, const std::wstring &newString)
	{
		privateString.replace(start, end - start, newString);
		return this;
	}

private:
	template<typename T>
	static std::wstring toString(const T &subject)
	{
		std::wostringstream ss;
		ss << subject;
		return ss.str();
	}
};";
		}
	}

	/// <summary>
	/// The u16string form of the same builder. Its private toString streams values into a narrow
	/// ostringstream and converts the UTF-8 result to UTF-16 with codecvt_utf8_utf16, which is why
	/// this text adds the &lt;codecvt&gt; include.
	/// </summary>
	public static string StringBuilderHelperClassTextForU16Option
	{
		get
		{
			// The public toString() and the private template toString(const T&) share a name.
			// Inside append and insert, overload resolution picks the template because those calls
			// pass an argument.
			return @"//----------------------------------------------------------------------------------------
//	Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + @" Example Code Vendor, Ltd.
//	This class can be used by anyone provided that the copyright notice remains intact.
//
//	This class is used to replace the Java StringBuilder in C++.
//----------------------------------------------------------------------------------------
#include <string>
#include <sstream>
#include <codecvt>

class " + StringBuilderHelperClassName + @"
{
private:
	std::u16string privateString;

public:
	StringBuilder()
	{
	}

	StringBuilder(const std::u16string &initialString)
	{
		privateString = initialString;
	}

	StringBuilder(std::size_t capacity)
	{
		ensureCapacity(capacity);
	}

	char16_t charAt(std::size_t index)
	{
		return privateString[index];
	}

	StringBuilder *append(const std::u16string &toAppend)
	{
		privateString += toAppend;
		return this;
	}

	template<typename T>
	StringBuilder *append(const T &toAppend)
	{
		privateString += toString(toAppend);
		return this;
	}

	StringBuilder *insert(std::size_t position, const std::u16string &toInsert)
	{
		privateString.insert(position, toInsert);
		return this;
	}

	template<typename T>
	StringBuilder *insert(std::size_t position, const T &toInsert)
	{
		privateString.insert(position, toString(toInsert));
		return this;
	}

	std::u16string toString()
	{
		return privateString;
	}

	std::size_t length()
	{
		return privateString.length();
	}

	void setLength(std::size_t newLength)
	{
		privateString.resize(newLength);
	}

	std::size_t capacity()
	{
		return privateString.capacity();
	}

	void ensureCapacity(std::size_t minimumCapacity)
	{
		privateString.reserve(minimumCapacity);
	}

	StringBuilder *remove(std::size_t start, std::size_t end)
	{
		privateString.erase(start, end - start);
		return this;
	}

	StringBuilder *replace(std::size_t start, std::size_t end, const std::u16string &newString)
	{
		privateString.replace(start, end - start, newString);
		return this;
	}

private:
	template<typename T>
	static std::u16string toString(const T &subject)
	{
		std::ostringstream ss;
		ss << subject;
		std::wstring_convert<std::codecvt_utf8_utf16<char16_t>, char16_t> convert;
		return convert.from_bytes(ss.str());
	}
};";
		}
	}
}
