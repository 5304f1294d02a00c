namespace CSharpToCPlusPlus;
internal static class DotNetToCPlusHelperClasses
{
	#region ExceptionHelper

	/// <summary>
	/// Only the output file name of the exception helper header is defined in this region; no
	/// header text or class name sits next to it in this class.
	/// </summary>
	public static string ExceptionHelperFileName => "brightfield_exception_helper.h";
	#endregion ExceptionHelper

	#region BankersRoundingHelperClass

	/// <summary>
	/// Interpolated into BankersRoundingHelperClassText as the declared class name. Changing it
	/// renames the generated C++ class, and calls of the form BankersRounding::round(value) then
	/// need the new name.
	/// </summary>
	public static string BankersRoundingHelperClassName => "BankersRounding";
	/// <summary>
	/// Header file name paired with BankersRoundingHelperClassText. That text includes only
	/// &lt;cfenv&gt; and &lt;cmath&gt; and depends on no other helper in this class.
	/// </summary>
	public static string BankersRoundingHelperClassFileName => "brightfield_bankers_rounding.h";
	/// <summary>
	/// Any brace added to the C++ body here must be doubled, because a single brace opens an
	/// interpolation hole. The generated round() saves the caller's floating-point rounding mode
	/// and switches to FE_TONEAREST. It then rounds with std::rint, which obeys the current mode,
	/// and restores the saved mode so code after the call sees an unchanged environment. In
	/// round-to-nearest mode a halfway value goes to the even neighbour: 2.5 gives 2.0, 3.5 gives
	/// 4.0 and -2.5 gives -2.0, while 2.6 gives 3.0.
	/// </summary>
	public static string BankersRoundingHelperClassText => $@"// ----------------------------------------------------------------------------------------
// Copyright © {CopyrightInfo.CopyrightYearRange(App.ProductName)} Brightfield Code Labs
// This class can be used by anyone provided that the copyright notice remains intact.
//
// This class is used to perform bankers' rounding in C++.
// ----------------------------------------------------------------------------------------
#include <cfenv>
#include <cmath>

class {BankersRoundingHelperClassName}
{{
public:
	static double round(double value)
	{{
		int currentRoundingMode = std::fegetround();
		std::fesetround(FE_TONEAREST);
		double returnValue = std::rint(value);
		std::fesetround(currentRoundingMode);
		return returnValue;
	}}
}};";
	#endregion BankersRoundingHelperClass

	#region DisposableInterface

	/// <summary>
	/// Header file name paired with DisposableInterfaceClassText.
	/// </summary>
	public static string DisposableInterfaceFileName => "brightfield_disposable_interface.h";
	/// <summary>
	/// C++ class name interpolated into DisposableInterfaceClassText, so the generated declaration
	/// always carries this value.
	/// </summary>
	public static string DisposableInterfaceClassName => "Disposable";
	public static string DisposableInterfaceClassText => $@"class {DisposableInterfaceClassName}
{{
public:
	virtual void Dispose() = 0;
}};";
	#endregion DisposableInterface

	#region FloatingPointToIntegerHelperClass

	/// <summary>
	/// Class name interpolated into FloatingPointToIntegerHelperClassText, so generated calls take
	/// the form FloatingPointToInteger::ToInt32(value) with whatever name this holds.
	/// </summary>
	public static string FloatingPointToIntegerHelperClassName => "FloatingPointToInteger";
	/// <summary>
	/// Header file name paired with FloatingPointToIntegerHelperClassText; that text includes only
	/// &lt;cmath&gt;.
	/// </summary>
	public static string FloatingPointToIntegerHelperClassFileName => "brightfield_floating_point_to_integer.h";
	/// <summary>
	/// Each generated method rounds a double to its target integer type, sending exact halves to
	/// the even neighbour. The pattern is the same in each: cast floor(source) to the target type,
	/// then compare source minus that value with 0.5. On an exact tie the method keeps floor when
	/// it is even and takes ceil(source) otherwise. Traces: 2.5 has floor 2, which is even, so 2.
	/// For 3.5 the floor 3 is odd, so ceil gives 4. For -2.5 the floor is -3 and -3 % 2 is -1, so
	/// ceil gives -2. A distance under 0.5, as for 2.3, gives 2, and 2.7 gives 3. The eight methods
	/// differ only in the cast type.
	/// </summary>
	public static string FloatingPointToIntegerHelperClassText => $@"// ----------------------------------------------------------------------------------------
// Copyright © {CopyrightInfo.CopyrightYearRange(App.ProductName)} Brightfield Code Labs
// This class can be used by anyone provided that the copyright notice remains intact.
//
// This class is used to convert System.Convert methods which convert from
// floating point types to integral types.
// ----------------------------------------------------------------------------------------
#include <cmath>

class {FloatingPointToIntegerHelperClassName}
{{
public:
	static char ToSByte(double source)
	{{
		char floor = (char)std::floor(source);
		if (std::abs(source - floor) == 0.5)
		{{
			if (floor % 2 == 0)
				return floor;
			else
				return (char)std::ceil(source);
		}}
		else if (std::abs(source - floor) < 0.5)
			return floor;
		else
			return (char)std::ceil(source);
	}}

	static unsigned char ToByte(double source)
	{{
		unsigned char floor = (unsigned char)std::floor(source);
		if (std::abs(source - floor) == 0.5)
		{{
			if (floor % 2 == 0)
				return floor;
			else
				return (unsigned char)std::ceil(source);
		}}
		else if (std::abs(source - floor) < 0.5)
			return floor;
		else
			return (unsigned char)std::ceil(source);
	}}

	static short ToInt16(double source)
	{{
		short floor = (short)std::floor(source);
		if (std::abs(source - floor) == 0.5)
		{{
			if (floor % 2 == 0)
				return floor;
			else
				return (short)std::ceil(source);
		}}
		else if (std::abs(source - floor) < 0.5)
			return floor;
		else
			return (short)std::ceil(source);
	}}

	static unsigned short ToUInt16(double source)
	{{
		unsigned short floor = (unsigned short)std::floor(source);
		if (std::abs(source - floor) == 0.5)
		{{
			if (floor % 2 == 0)
				return floor;
			else
				return (unsigned short)std::ceil(source);
		}}
		else if (std::abs(source - floor) < 0.5)
			return floor;
		else
			return (unsigned short)std::ceil(source);
	}}

	static int ToInt32(double source)
	{{
		int floor = (int)std::floor(source);
		if (std::abs(source - floor) == 0.5)
		{{
			if (floor % 2 == 0)
				return floor;
			else
				return (int)std::ceil(source);
		}}
		else if (std::abs(source - floor) < 0.5)
			return floor;
		else
			return (int)std::ceil(source);
	}}

	static unsigned int ToUInt32(double source)
	{{
		unsigned int floor = (unsigned int)std::floor(source);
		if (std::abs(source - floor) == 0.5)
		{{
			if (floor % 2 == 0)
				return floor;
			else
				return (unsigned int)std::ceil(source);
		}}
		else if (std::abs(source - floor) < 0.5)
			return floor;
		else
			return (unsigned int)std::ceil(source);
	}}

	static long long ToInt64(double source)
	{{
		long long floor = (long long)std::floor(source);
		if (std::abs(source - floor) == 0.5)
		{{
			if (floor % 2 == 0)
				return floor;
			else
				return (long long)std::ceil(source);
		}}
		else if (std::abs(source - floor) < 0.5)
			return floor;
		else
			return (long long)std::ceil(source);
	}}

	static unsigned long long ToUInt64(double source)
	{{
		unsigned long long floor = (unsigned long long)std::floor(source);
		if (std::abs(source - floor) == 0.5)
		{{
			if (floor % 2 == 0)
				return floor;
			else
				return (unsigned long long)std::ceil(source);
		}}
		else if (std::abs(source - floor) < 0.5)
			return floor;
		else
			return (unsigned long long)std::ceil(source);
	}}
}};";
	#endregion FloatingPointToIntegerHelperClass

	#region StringHelperClass

	/// <summary>
	/// Interpolated into all five StringHelper text variants. Each variant therefore declares a
	/// class of the same name, and generated calls such as StringHelper::trim(s) read the same
	/// whichever string type was chosen.
	/// </summary>
	public static string StringHelperClassName => "StringHelper";
	/// <summary>
	/// One header file name shared by all five StringHelper text variants.
	/// </summary>
	public static string StringHelperClassFileName => "brightfield_string_helper.h";
	/// <summary>
	/// std::wstring variant; no method modifies the caller's string, since each takes it by value
	/// or by const reference. trimStart erases up to find_first_not_of, and trimEnd erases from
	/// find_last_not_of + 1: for L"  ab " they give L"ab " and L"  ab". If every character is in
	/// the trim set, both lookups return npos. erase(0, npos) then clears the string, and npos + 1
	/// wraps to 0, so erase(0) clears it too. trim runs trimEnd first, then trimStart on that
	/// result. The default set is space, tab, newline, carriage return, vertical tab and form feed,
	/// written as C++ escapes.
	/// </summary>
	public static string StringHelperClassTextForWideStringOption => $@"// ----------------------------------------------------------------------------------------
// Copyright © {CopyrightInfo.CopyrightYearRange(App.ProductName)} Brightfield Code Labs
// This class can be used by anyone provided that the copyright notice remains intact.
//
// This class is used to replace some string methods, including
// conversions to or from strings.
// ----------------------------------------------------------------------------------------
#include <string>
#include <sstream>
#include <vector>
#include <algorithm>
#include <cwctype>

class {StringHelperClassName}
{{
public:
	static std::wstring toLower(std::wstring source)
	{{
		std::transform(source.begin(), source.end(), source.begin(), [](wchar_t c){{ return static_cast<wchar_t>(std::towlower(c)); }});
		return source;
	}}

	static std::wstring toUpper(std::wstring source)
	{{
		std::transform(source.begin(), source.end(), source.begin(), [](wchar_t c){{ return static_cast<wchar_t>(std::towupper(c)); }});
		return source;
	}}

	static std::wstring trimStart(std::wstring source, const std::wstring &trimChars = L"" \t\n\r\v\f"")
	{{
		return source.erase(0, source.find_first_not_of(trimChars));
	}}

	static std::wstring trimEnd(std::wstring source, const std::wstring &trimChars = L"" \t\n\r\v\f"")
	{{
		return source.erase(source.find_last_not_of(trimChars) + 1);
	}}

	static std::wstring trim(std::wstring source, const std::wstring &trimChars = L"" \t\n\r\v\f"")
	{{
		return trimStart(trimEnd(source, trimChars), trimChars);
	}}

	static std::wstring replace(std::wstring source, const std::wstring &find, const std::wstring &replace)
	{{
		std::size_t pos = 0;
		while ((pos = source.find(find, pos)) != std::wstring::npos)
		{{
			source.replace(pos, find.length(), replace);
			pos += replace.length();
		}}
		return source;
	}}

	static bool startsWith(const std::wstring &source, const std::wstring &value)
	{{
		if (source.length() < value.length())
			return false;
		else
			return source.compare(0, value.length(), value) == 0;
	}}

	static bool endsWith(const std::wstring &source, const std::wstring &value)
	{{
		if (source.length() < value.length())
			return false;
		else
			return source.compare(source.length() - value.length(), value.length(), value) == 0;
	}}

	static std::vector<std::wstring> split(const std::wstring &source, wchar_t delimiter)
	{{
		std::vector<std::wstring> output;
		std::wistringstream ss(source);
		std::wstring nextItem;

		while (std::getline(ss, nextItem, delimiter))
		{{
			output.push_back(nextItem);
		}}

		return output;
	}}

	template<typename T>
	static std::wstring toString(const T &subject)
	{{
		std::wostringstream ss;
		ss << subject;
		return ss.str();
	}}

	template<typename T>
	static T fromString(const std::wstring &subject)
	{{
		std::wistringstream ss(subject);
		T target;
		ss >> target;
		return target;
	}}

	static bool isEmptyOrWhiteSpace(const std::wstring &source)
	{{
		if (source.length() == 0)
			return true;
		else
		{{
			for (std::size_t index = 0; index < source.length(); index++)
			{{
				if (!std::isspace(source[index]))
					return false;
			}}

			return true;
		}}
	}}
}};";

	/// <summary>
	/// std::string variant, identical in shape to the wide one. The case lambdas take unsigned char
	/// so that bytes above 127 reach std::tolower and std::toupper as non-negative values, which
	/// those functions require; UTF-8 sequences are handled byte by byte. replace resumes each
	/// search after the inserted text, so a replacement containing the search string is not
	/// searched again: replacing "a" with "aa" in "aa" gives "aaaa". split reads with std::getline,
	/// so "a,,b" gives three items with an empty middle one, "a,b," gives two, and an empty source
	/// gives none.
	/// </summary>
	public static string StringHelperClassTextForNarrowStringOption => $@"// ----------------------------------------------------------------------------------------
// Copyright © {CopyrightInfo.CopyrightYearRange(App.ProductName)} Brightfield Code Labs
// This class can be used by anyone provided that the copyright notice remains intact.
//
// This class is used to replace some string methods, including
// conversions to or from strings.
// ----------------------------------------------------------------------------------------
#include <string>
#include <sstream>
#include <vector>
#include <algorithm>

class {StringHelperClassName}
{{
public:
	static std::string toLower(std::string source)
	{{
		std::transform(source.begin(), source.end(), source.begin(), [](unsigned char c){{ return std::tolower(c); }});
		return source;
	}}

	static std::string toUpper(std::string source)
	{{
		std::transform(source.begin(), source.end(), source.begin(), [](unsigned char c){{ return std::toupper(c); }});
		return source;
	}}

	static std::string trimStart(std::string source, const std::string &trimChars = "" \t\n\r\v\f"")
	{{
		return source.erase(0, source.find_first_not_of(trimChars));
	}}

	static std::string trimEnd(std::string source, const std::string &trimChars = "" \t\n\r\v\f"")
	{{
		return source.erase(source.find_last_not_of(trimChars) + 1);
	}}

	static std::string trim(std::string source, const std::string &trimChars = "" \t\n\r\v\f"")
	{{
		return trimStart(trimEnd(source, trimChars), trimChars);
	}}

	static std::string replace(std::string source, const std::string &find, const std::string &replace)
	{{
		std::size_t pos = 0;
		while ((pos = source.find(find, pos)) != std::string::npos)
		{{
			source.replace(pos, find.length(), replace);
			pos += replace.length();
		}}
		return source;
	}}

	static bool startsWith(const std::string &source, const std::string &value)
	{{
		if (source.length() < value.length())
			return false;
		else
			return source.compare(0, value.length(), value) == 0;
	}}

	static bool endsWith(const std::string &source, const std::string &value)
	{{
		if (source.length() < value.length())
			return false;
		else
			return source.compare(source.length() - value.length(), value.length(), value) == 0;
	}}

	static std::vector<std::string> split(const std::string &source, char delimiter)
	{{
		std::vector<std::string> output;
		std::istringstream ss(source);
		std::string nextItem;

		while (std::getline(ss, nextItem, delimiter))
		{{
			output.push_back(nextItem);
		}}

		return output;
	}}

	template<typename T>
	static std::string toString(const T &subject)
	{{
		std::ostringstream ss;
		ss << subject;
		return ss.str();
	}}

	template<typename T>
	static T fromString(const std::string &subject)
	{{
		std::istringstream ss(subject);
		T target;
		ss >> target;
		return target;
	}}

	static bool isEmptyOrWhiteSpace(const std::string &source)
	{{
		if (source.length() == 0)
			return true;
		else
		{{
			for (std::size_t index = 0; index < source.length(); index++)
			{{
				if (!std::isspace(source[index]))
					return false;
			}}

			return true;
		}}
	}}
}};";

	/// <summary>
	/// std::u16string variant. The case lambdas pass each char16_t through towlower or towupper and
	/// narrow the result back, one UTF-16 code unit at a time. split, toString and fromString work
	/// on the narrow std::string streams by converting through UTF-8. wstring_convert with
	/// codecvt_utf8_utf16 encodes the source, the stream does the work, and from_bytes decodes each
	/// piece back. The delimiter is converted to a single char, which equals its UTF-8 byte only
	/// below 0x80, so an ASCII delimiter such as u',' splits as expected. wstring_convert throws
	/// std::range_error when a conversion fails, for example on an unpaired surrogate.
	/// </summary>
	public static string StringHelperClassTextForU16StringOption => $@"// ----------------------------------------------------------------------------------------
// Copyright © {CopyrightInfo.CopyrightYearRange(App.ProductName)} Brightfield Code Labs
// This class can be used by anyone provided that the copyright notice remains intact.
//
// This class is used to replace some string methods, including
// conversions to or from strings.
// ----------------------------------------------------------------------------------------
#include <string>
#include <sstream>
#include <vector>
#include <stdexcept>
#include <cctype>
#include <cwctype>
#include <algorithm>
#include <codecvt>
#include <locale>

class {StringHelperClassName}
{{
public:
	static std::u16string toLower(std::u16string source)
	{{
		std::transform(source.begin(), source.end(), source.begin(), [](char16_t c){{ return static_cast<char16_t>(std::towlower(c)); }});
		return source;
	}}

	static std::u16string toUpper(std::u16string source)
	{{
		std::transform(source.begin(), source.end(), source.begin(), [](char16_t c){{ return static_cast<char16_t>(std::towupper(c)); }});
		return source;
	}}

	static std::u16string trimStart(std::u16string source, const std::u16string &trimChars = u"" \t\n\r\v\f"")
	{{
		return source.erase(0, source.find_first_not_of(trimChars));
	}}

	static std::u16string trimEnd(std::u16string source, const std::u16string &trimChars = u"" \t\n\r\v\f"")
	{{
		return source.erase(source.find_last_not_of(trimChars) + 1);
	}}

	static std::u16string trim(std::u16string source, const std::u16string &trimChars = u"" \t\n\r\v\f"")
	{{
		return trimStart(trimEnd(source, trimChars), trimChars);
	}}

	static std::u16string replace(std::u16string source, const std::u16string &find, const std::u16string &replace)
	{{
		std::size_t pos = 0;
		while ((pos = source.find(find, pos)) != std::u16string::npos)
		{{
			source.replace(pos, find.length(), replace);
			pos += replace.length();
		}}
		return source;
	}}

	static bool startsWith(const std::u16string &source, const std::u16string &value)
	{{
		if (source.length() < value.length())
			return false;
		else
			return source.compare(0, value.length(), value) == 0;
	}}

	static bool endsWith(const std::u16string &source, const std::u16string &value)
	{{
		if (source.length() < value.length())
			return false;
		else
			return source.compare(source.length() - value.length(), value.length(), value) == 0;
	}}

	static std::vector<std::u16string> split(const std::u16string &source, char16_t delimiter)
	{{
		std::wstring_convert<std::codecvt_utf8_utf16<char16_t>, char16_t> convert;
		std::string stdstring = convert.to_bytes(source);
		std::vector<std::u16string> output;
		std::istringstream ss(stdstring);
		std::string nextItem;
		char charDelimiter(delimiter);

		while (std::getline(ss, nextItem, charDelimiter))
		{{
			std::u16string convertedString = convert.from_bytes(nextItem);
			output.push_back(convertedString);
		}}

		return output;
	}}

	template<typename T>
	static std::u16string toString(const T& subject)
	{{
		std::ostringstream ss;
		ss << subject;
		std::wstring_convert<std::codecvt_utf8_utf16<char16_t>, char16_t> convert;
		return convert.from_bytes(ss.str());
	}}

	template<typename T>
	static T fromString(const std::u16string &subject)
	{{
		std::wstring_convert<std::codecvt_utf8_utf16<char16_t>, char16_t> convert;
		std::istringstream ss(convert.to_bytes(subject));
		T target;
		ss >> target;
		return target;
	}}

	static bool isEmptyOrWhiteSpace(const std::u16string &source)
	{{
		if (source.length() == 0)
			return true;
		else
		{{
			for (std::size_t index = 0; index < source.length(); index++)
			{{
				if (!std::isspace(source[index]))
					return false;
			}}

			return true;
		}}
	}}
}};";

	/// <summary>
	/// std::u32string variant, built like the u16 one except that codecvt_utf8&lt;char32_t&gt; maps
	/// each char32_t code point directly to its UTF-8 bytes and back. startsWith and endsWith check
	/// lengths first, so compare never starts past the end of source, and an empty value matches
	/// any source. fromString reads one value with operator&gt;&gt; and stops at the first
	/// character that can't belong to it: U"12abc" read as int gives 12, and leading whitespace is
	/// skipped. isEmptyOrWhiteSpace returns true for an empty string and returns false as soon as
	/// std::isspace reports a unit as not whitespace.
	/// </summary>
	public static string StringHelperClassTextForU32StringOption => $@"// ----------------------------------------------------------------------------------------
// Copyright © {CopyrightInfo.CopyrightYearRange(App.ProductName)} Brightfield Code Labs
// This class can be used by anyone provided that the copyright notice remains intact.
//
// This class is used to replace some string methods, including
// conversions to or from strings.
// ----------------------------------------------------------------------------------------
#include <string>
#include <sstream>
#include <vector>
#include <stdexcept>
#include <cctype>
#include <cwctype>
#include <algorithm>
#include <codecvt>
#include <locale>

class {StringHelperClassName}
{{
public:
	static std::u32string toLower(std::u32string source)
	{{
		std::transform(source.begin(), source.end(), source.begin(), [](char32_t c){{ return static_cast<char32_t>(std::towlower(c)); }});
		return source;
	}}

	static std::u32string toUpper(std::u32string source)
	{{
		std::transform(source.begin(), source.end(), source.begin(), [](char32_t c){{ return static_cast<char32_t>(std::towupper(c)); }});
		return source;
	}}

	static std::u32string trimStart(std::u32string source, const std::u32string &trimChars = U"" \t\n\r\v\f"")
	{{
		return source.erase(0, source.find_first_not_of(trimChars));
	}}

	static std::u32string trimEnd(std::u32string source, const std::u32string &trimChars = U"" \t\n\r\v\f"")
	{{
		return source.erase(source.find_last_not_of(trimChars) + 1);
	}}

	static std::u32string trim(std::u32string source, const std::u32string &trimChars = U"" \t\n\r\v\f"")
	{{
		return trimStart(trimEnd(source, trimChars), trimChars);
	}}

	static std::u32string replace(std::u32string source, const std::u32string &find, const std::u32string &replace)
	{{
		std::size_t pos = 0;
		while ((pos = source.find(find, pos)) != std::u32string::npos)
		{{
			source.replace(pos, find.length(), replace);
			pos += replace.length();
		}}
		return source;
	}}

	static bool startsWith(const std::u32string &source, const std::u32string &value)
	{{
		if (source.length() < value.length())
			return false;
		else
			return source.compare(0, value.length(), value) == 0;
	}}

	static bool endsWith(const std::u32string &source, const std::u32string &value)
	{{
		if (source.length() < value.length())
			return false;
		else
			return source.compare(source.length() - value.length(), value.length(), value) == 0;
	}}

	static std::vector<std::u32string> split(const std::u32string &source, char32_t delimiter)
	{{
		std::wstring_convert<std::codecvt_utf8<char32_t>, char32_t> convert;
		std::string stdstring = convert.to_bytes(source);
		std::vector<std::u32string> output;
		std::istringstream ss(stdstring);
		std::string nextItem;
		char charDelimiter(delimiter);

		while (std::getline(ss, nextItem, charDelimiter))
		{{
			std::u32string convertedString = convert.from_bytes(nextItem);
			output.push_back(convertedString);
		}}

		return output;
	}}

	template<typename T>
	static std::u32string toString(const T& subject)
	{{
		std::ostringstream ss;
		ss << subject;
		std::wstring_convert<std::codecvt_utf8<char32_t>, char32_t> convert;
		return convert.from_bytes(ss.str());
	}}

	template<typename T>
	static T fromString(const std::u32string &subject)
	{{
		std::wstring_convert<std::codecvt_utf8<char32_t>, char32_t> convert;
		std::istringstream ss(convert.to_bytes(subject));
		T target;
		ss >> target;
		return target;
	}}

	static bool isEmptyOrWhiteSpace(const std::u32string &source)
	{{
		if (source.length() == 0)
			return true;
		else
		{{
			for (std::size_t index = 0; index < source.length(); index++)
			{{
				if (!std::isspace(source[index]))
					return false;
			}}

			return true;
		}}
	}}
}};";

	/// <summary>
	/// This is the std::u8string variant, for which char8_t needs C++20. It has the same structure
	/// as the u16 and u32 variants, with the char8_t code units copied to and from std::string.
	/// </summary>
	public static string StringHelperClassTextForU8StringOption => $@"// ----------------------------------------------------------------------------------------
// Copyright © {CopyrightInfo.CopyrightYearRange(App.ProductName)} Brightfield Code Labs
// This class can be used by anyone provided that the copyright notice remains intact.
//
// This class is used to replace some string methods, including
// conversions to or from strings.
// ----------------------------------------------------------------------------------------
#include <string>
#include <sstream>
#include <vector>
#include <stdexcept>
#include <cctype>
#include <algorithm>
#include <codecvt>
#include <locale>

class {StringHelperClassName}
{{
public:
	static std::u8string toLower(std::u8string source)
	{{
		std::transform(source.begin(), source.end(), source.begin(), [](unsigned char c){{ return std::tolower(c); }});
		return source;
	}}

	static std::u8string toUpper(std::u8string source)
	{{
		std::transform(source.begin(), source.end(), source.begin(), [](unsigned char c){{ return std::toupper(c); }});
		return source;
	}}

	static std::u8string trimStart(std::u8string source, const std::u8string &trimChars = u8"" \t\n\r\v\f"")
	{{
		return source.erase(0, source.find_first_not_of(trimChars));
	}}

	static std::u8string trimEnd(std::u8string source, const std::u8string &trimChars = u8"" \t\n\r\v\f"")
	{{
		return source.erase(source.find_last_not_of(trimChars) + 1);
	}}

	static std::u8string trim(std::u8string source, const std::u8string &trimChars = u8"" \t\n\r\v\f"")
	{{
		return trimStart(trimEnd(source, trimChars), trimChars);
	}}

	static std::u8string replace(std::u8string source, const std::u8string &find, const std::u8string &replace)
	{{
		std::size_t pos = 0;
		while ((pos = source.find(find, pos)) != std::u8string::npos)
		{{
			source.replace(pos, find.length(), replace);
			pos += replace.length();
		}}
		return source;
	}}

	static bool startsWith(const std::u8string &source, const std::u8string &value)
	{{
		if (source.length() < value.length())
			return false;
		else
			return source.compare(0, value.length(), value) == 0;
	}}

	static bool endsWith(const std::u8string &source, const std::u8string &value)
	{{
		if (source.length() < value.length())
			return false;
		else
			return source.compare(source.length() - value.length(), value.length(), value) == 0;
	}}

	static std::vector<std::u8string> split(const std::u8string &source, char8_t delimiter)
	{{
		std::string stdstring(source.begin(), source.end());
		std::vector<std::u8string> output;
		std::istringstream ss(stdstring);
		std::string nextItem;
		char charDelimiter(delimiter);

		while (std::getline(ss, nextItem, charDelimiter))
		{{
			std::u8string convertedString(nextItem.begin(), nextItem.end());
			output.push_back(convertedString);
		}}

		return output;
	}}

	template<typename T>
	static std::u8string toString(const T& subject)
	{{
		std::ostringstream ss;
		ss << subject;
		std::string str = ss.str();
		return std::u8string(str.begin(), str.end());
	}}

	template<typename T>
	static T fromString(const std::u8string &subject)
	{{
		std::istringstream ss(std::string(subject.begin(), subject.end()));
		T target;
		ss >> target;
		return target;
	}}

	static bool isEmptyOrWhiteSpace(const std::u8string &source)
	{{
		if (source.length() == 0)
			return true;
		else
		{{
			for (std::size_t index = 0; index < source.length(); index++)
			{{
				if (!std::isspace(source[index]))
					return false;
			}}

			return true;
		}}
	}}
}};";
	#endregion StringHelperClass

	#region FileSystemHelperClass

	/// <summary>
	/// Interpolated into all five FileSystem text variants as the C++ class name, so calls such as
	/// FileSystem::fileExists(path) are spelled the same for every string option.
	/// </summary>
	public static string FileSystemHelperClassName => "FileSystem";
	/// <summary>
	/// One header file name shared by the five FileSystem text variants.
	/// </summary>
	public static string FileSystemHelperClassFileName => "brightfield_filesystem.h";
	/// <summary>
	/// std::wstring variant. Each public method turns its strings into std::filesystem::path values
	/// through pathFromString and makes one std::filesystem call, using the overloads that report
	/// errors by throwing std::filesystem::filesystem_error. Results come back through
	/// generic_wstring, so separators are '/' even where the native one differs; preferredSeparator
	/// still returns the native one. pathFromString builds the path from &amp;path[0], which reads
	/// up to the first null character, so an empty string gives an empty path. combine uses
	/// operator/, so L"a" with L"b" gives L"a/b", and L"a" with L"/b" gives L"/b".
	/// </summary>
	public static string FileSystemHelperClassTextForWideStringOption => $@"// ----------------------------------------------------------------------------------------
// Copyright © {CopyrightInfo.CopyrightYearRange(App.ProductName)} Brightfield Code Labs
// This class can be used by anyone provided that the copyright notice remains intact.
//
// This class is used to replace some static .NET file and folder method calls
// with std::filesystem method calls.
// ----------------------------------------------------------------------------------------
#include <string>
#include <filesystem>

class {FileSystemHelperClassName}
{{
public:
	static void createDirectory(const std::wstring &path)
	{{
		std::filesystem::create_directory(pathFromString(path));
	}}

	static bool fileExists(const std::wstring &path)
	{{
		return std::filesystem::is_regular_file(pathFromString(path));
	}}

	static bool directoryExists(const std::wstring &path)
	{{
		return std::filesystem::is_directory(pathFromString(path));
	}}

	static std::wstring combine(const std::wstring &path1, const std::wstring &path2)
	{{
		return (pathFromString(path1) / pathFromString(path2)).generic_wstring();
	}}

	static bool isPathRooted(const std::wstring &path)
	{{
		return pathFromString(path).has_root_path();
	}}

	static std::wstring getFullPath(const std::wstring &path)
	{{
		return std::filesystem::absolute(pathFromString(path)).generic_wstring();
	}}

	static std::wstring getFileName(const std::wstring &path)
	{{
		return std::filesystem::path(pathFromString(path)).filename().generic_wstring();
	}}

	static std::wstring getDirectoryName(const std::wstring &path)
	{{
		return std::filesystem::path(pathFromString(path)).parent_path().generic_wstring();
	}}

	static std::wstring getCurrentDirectory()
	{{
		return std::filesystem::current_path().generic_wstring();
	}}

	static void copyFile(const std::wstring &path1, const std::wstring &path2)
	{{
		std::filesystem::copy_file(pathFromString(path1), pathFromString(path2));
	}}

	static void renamePath(const std::wstring &path1, const std::wstring &path2)
	{{
		std::filesystem::rename(pathFromString(path1), pathFromString(path2));
	}}

	static wchar_t preferredSeparator()
	{{
		return std::filesystem::path::preferred_separator;
	}}

private:
	static std::filesystem::path pathFromString(const std::wstring &path)
	{{
		return std::filesystem::path(&path[0]);
	}}
}};";
	/// <summary>
	/// std::string variant with the same members. createDirectory makes only the last directory of
	/// the path. create_directory returns without error when that directory already exists and
	/// throws when its parent is absent. copyFile uses the default copy options, so it throws if
	/// the destination already exists. getFileName of "dir/file.txt" is "file.txt" and
	/// getDirectoryName gives "dir". For "dir/" the file name is empty, because filename() of a
	/// path ending in a separator is empty.
	/// </summary>
	public static string FileSystemHelperClassTextForNarrowStringOption => $@"// ----------------------------------------------------------------------------------------
// Copyright © {CopyrightInfo.CopyrightYearRange(App.ProductName)} Brightfield Code Labs
// This class can be used by anyone provided that the copyright notice remains intact.
//
// This class is used to replace some static .NET file and folder method calls
// with std::filesystem method calls.
// ----------------------------------------------------------------------------------------
#include <string>
#include <filesystem>

class {FileSystemHelperClassName}
{{
public:
	static void createDirectory(const std::string &path)
	{{
		std::filesystem::create_directory(pathFromString(path));
	}}

	static bool fileExists(const std::string &path)
	{{
		return std::filesystem::is_regular_file(pathFromString(path));
	}}

	static bool directoryExists(const std::string &path)
	{{
		return std::filesystem::is_directory(pathFromString(path));
	}}

	static std::string combine(const std::string &path1, const std::string &path2)
	{{
		return (pathFromString(path1) / pathFromString(path2)).generic_string();
	}}

	static bool isPathRooted(const std::string &path)
	{{
		return pathFromString(path).has_root_path();
	}}

	static std::string getFullPath(const std::string &path)
	{{
		return std::filesystem::absolute(pathFromString(path)).generic_string();
	}}

	static std::string getFileName(const std::string &path)
	{{
		return std::filesystem::path(pathFromString(path)).filename().generic_string();
	}}

	static std::string getDirectoryName(const std::string &path)
	{{
		return std::filesystem::path(pathFromString(path)).parent_path().generic_string();
	}}

	static std::string getCurrentDirectory()
	{{
		return std::filesystem::current_path().generic_string();
	}}

	static void copyFile(const std::string &path1, const std::string &path2)
	{{
		std::filesystem::copy_file(pathFromString(path1), pathFromString(path2));
	}}

	static void renamePath(const std::string &path1, const std::string &path2)
	{{
		std::filesystem::rename(pathFromString(path1), pathFromString(path2));
	}}

	static char preferredSeparator()
	{{
		return std::filesystem::path::preferred_separator;
	}}

private:
	static std::filesystem::path pathFromString(const std::string &path)
	{{
		return std::filesystem::path(&path[0]);
	}}
}};";
	/// <summary>
	/// std::u16string variant. std::filesystem::path accepts char16_t text directly as UTF-16 and
	/// generic_u16string converts back, so no wstring_convert step is needed, unlike in
	/// StringHelper. preferredSeparator converts the native separator value to char16_t.
	/// isPathRooted reports has_root_path, which is true when the path has a root name, a root
	/// directory or both. Examples are u"/x" on POSIX and u"C:" on Windows, while u"x/y" is false
	/// everywhere.
	/// </summary>
	public static string FileSystemHelperClassTextForU16StringOption => $@"// ----------------------------------------------------------------------------------------
// Copyright © {CopyrightInfo.CopyrightYearRange(App.ProductName)} Brightfield Code Labs
// This class can be used by anyone provided that the copyright notice remains intact.
//
// This class is used to replace some static .NET file and folder method calls
// with std::filesystem method calls.
// ----------------------------------------------------------------------------------------
#include <string>
#include <filesystem>

class {FileSystemHelperClassName}
{{
public:
	static void createDirectory(const std::u16string &path)
	{{
		std::filesystem::create_directory(pathFromString(path));
	}}

	static bool fileExists(const std::u16string &path)
	{{
		return std::filesystem::is_regular_file(pathFromString(path));
	}}

	static bool directoryExists(const std::u16string &path)
	{{
		return std::filesystem::is_directory(pathFromString(path));
	}}

	static std::u16string combine(const std::u16string &path1, const std::u16string &path2)
	{{
		return (pathFromString(path1) / pathFromString(path2)).generic_u16string();
	}}

	static bool isPathRooted(const std::u16string &path)
	{{
		return pathFromString(path).has_root_path();
	}}

	static std::u16string getFullPath(const std::u16string &path)
	{{
		return std::filesystem::absolute(pathFromString(path)).generic_u16string();
	}}

	static std::u16string getFileName(const std::u16string &path)
	{{
		return std::filesystem::path(pathFromString(path)).filename().generic_u16string();
	}}

	static std::u16string getDirectoryName(const std::u16string &path)
	{{
		return std::filesystem::path(pathFromString(path)).parent_path().generic_u16string();
	}}

	static std::u16string getCurrentDirectory()
	{{
		return std::filesystem::current_path().generic_u16string();
	}}

	static void copyFile(const std::u16string &path1, const std::u16string &path2)
	{{
		std::filesystem::copy_file(pathFromString(path1), pathFromString(path2));
	}}

	static void renamePath(const std::u16string &path1, const std::u16string &path2)
	{{
		std::filesystem::rename(pathFromString(path1), pathFromString(path2));
	}}

	static char16_t preferredSeparator()
	{{
		return std::filesystem::path::preferred_separator;
	}}

private:
	static std::filesystem::path pathFromString(const std::u16string &path)
	{{
		return std::filesystem::path(&path[0]);
	}}
}};";
	/// <summary>
	/// std::u32string variant; path reads char32_t text as UTF-32, and generic_u32string converts
	/// results back the same way. getFullPath calls std::filesystem::absolute, which joins a
	/// relative path to the process's current directory. The same argument can therefore give
	/// different results if the working directory changes between calls, and getCurrentDirectory
	/// reads that same directory. renamePath moves path1 to path2 with std::filesystem::rename and
	/// throws on failure.
	/// </summary>
	public static string FileSystemHelperClassTextForU32StringOption => $@"// ----------------------------------------------------------------------------------------
// Copyright © {CopyrightInfo.CopyrightYearRange(App.ProductName)} Brightfield Code Labs
// This class can be used by anyone provided that the copyright notice remains intact.
//
// This class is used to replace some static .NET file and folder method calls
// with std::filesystem method calls.
// ----------------------------------------------------------------------------------------
#include <string>
#include <filesystem>

class {FileSystemHelperClassName}
{{
public:
	static void createDirectory(const std::u32string &path)
	{{
		std::filesystem::create_directory(pathFromString(path));
	}}

	static bool fileExists(const std::u32string &path)
	{{
		return std::filesystem::is_regular_file(pathFromString(path));
	}}

	static bool directoryExists(const std::u32string &path)
	{{
		return std::filesystem::is_directory(pathFromString(path));
	}}

	static std::u32string combine(const std::u32string &path1, const std::u32string &path2)
	{{
		return (pathFromString(path1) / pathFromString(path2)).generic_u32string();
	}}

	static bool isPathRooted(const std::u32string &path)
	{{
		return pathFromString(path).has_root_path();
	}}

	static std::u32string getFullPath(const std::u32string &path)
	{{
		return std::filesystem::absolute(pathFromString(path)).generic_u32string();
	}}

	static std::u32string getFileName(const std::u32string &path)
	{{
		return std::filesystem::path(pathFromString(path)).filename().generic_u32string();
	}}

	static std::u32string getDirectoryName(const std::u32string &path)
	{{
		return std::filesystem::path(pathFromString(path)).parent_path().generic_u32string();
	}}

	static std::u32string getCurrentDirectory()
	{{
		return std::filesystem::current_path().generic_u32string();
	}}

	static void copyFile(const std::u32string &path1, const std::u32string &path2)
	{{
		std::filesystem::copy_file(pathFromString(path1), pathFromString(path2));
	}}

	static void renamePath(const std::u32string &path1, const std::u32string &path2)
	{{
		std::filesystem::rename(pathFromString(path1), pathFromString(path2));
	}}

	static char32_t preferredSeparator()
	{{
		return std::filesystem::path::preferred_separator;
	}}

private:
	static std::filesystem::path pathFromString(const std::u32string &path)
	{{
		return std::filesystem::path(&path[0]);
	}}
}};";
	/// <summary>
	/// std::u8string variant. It needs C++20 for char8_t, std::u8string and the u8string-returning
	/// generic_u8string. path reads char8_t text as UTF-8 on every platform, so no native narrow
	/// encoding is involved, unlike in the std::string variant. preferredSeparator narrows the
	/// native separator to char8_t; the native separators, '/' on POSIX and backslash on Windows,
	/// each fit in one UTF-8 unit.
	/// </summary>
	public static string FileSystemHelperClassTextForU8StringOption => $@"// ----------------------------------------------------------------------------------------
// Copyright © {CopyrightInfo.CopyrightYearRange(App.ProductName)} Brightfield Code Labs
// This class can be used by anyone provided that the copyright notice remains intact.
//
// This class is used to replace some static .NET file and folder method calls
// with std::filesystem method calls.
// ----------------------------------------------------------------------------------------
#include <string>
#include <filesystem>

class {FileSystemHelperClassName}
{{
public:
	static void createDirectory(const std::u8string &path)
	{{
		std::filesystem::create_directory(pathFromString(path));
	}}

	static bool fileExists(const std::u8string &path)
	{{
		return std::filesystem::is_regular_file(pathFromString(path));
	}}

	static bool directoryExists(const std::u8string &path)
	{{
		return std::filesystem::is_directory(pathFromString(path));
	}}

	static std::u8string combine(const std::u8string &path1, const std::u8string &path2)
	{{
		return (pathFromString(path1) / pathFromString(path2)).generic_u8string();
	}}

	static bool isPathRooted(const std::u8string &path)
	{{
		return pathFromString(path).has_root_path();
	}}

	static std::u8string getFullPath(const std::u8string &path)
	{{
		return std::filesystem::absolute(pathFromString(path)).generic_u8string();
	}}

	static std::u8string getFileName(const std::u8string &path)
	{{
		return std::filesystem::path(pathFromString(path)).filename().generic_u8string();
	}}

	static std::u8string getDirectoryName(const std::u8string &path)
	{{
		return std::filesystem::path(pathFromString(path)).parent_path().generic_u8string();
	}}

	static std::u8string getCurrentDirectory()
	{{
		return std::filesystem::current_path().generic_u8string();
	}}

	static void copyFile(const std::u8string &path1, const std::u8string &path2)
	{{
		std::filesystem::copy_file(pathFromString(path1), pathFromString(path2));
	}}

	static void renamePath(const std::u8string &path1, const std::u8string &path2)
	{{
		std::filesystem::rename(pathFromString(path1), pathFromString(path2));
	}}

	static char8_t preferredSeparator()
	{{
		return std::filesystem::path::preferred_separator;
	}}

private:
	static std::filesystem::path pathFromString(const std::u8string &path)
	{{
		return std::filesystem::path(&path[0]);
	}}
}};";
	#endregion FileSystemHelperClass

	#region VectorHelperClass

	/// <summary>
	/// Class name interpolated into VectorHelperClassText. All its methods are static templates, so
	/// calls look like VectorHelper::indexOf(list, item).
	/// </summary>
	public static string VectorHelperClassName => "VectorHelper";
	/// <summary>
	/// Header file name paired with VectorHelperClassText.
	/// </summary>
	public static string VectorHelperClassFileName => "brightfield_vector_helper.h";
	/// <summary>
	/// Generated helpers give List-style indexOf and lastIndexOf results for std::vector and return
	/// -1 when the item is absent. The vector is taken by non-const reference, so a temporary can't
	/// be passed. indexOf with a start index accepts index == size, which searches an empty range
	/// and returns -1, and throws std::runtime_error when index is larger. A negative index
	/// converts to a huge unsigned value in that comparison and also throws. lastIndexOf turns a
	/// reverse hit into distance(it, rend) - 1. In {7, 8, 7}, searching for 7 hits element 2 and
	/// gives 3 - 1 = 2. From index 1, rbegin() + (3 - 1 - 1) starts at element 1, so the search
	/// returns 0.
	/// </summary>
	public static string VectorHelperClassText => $@"// ----------------------------------------------------------------------------------------
// Copyright © {CopyrightInfo.CopyrightYearRange(App.ProductName)} Brightfield Code Labs
// This class can be used by anyone provided that the copyright notice remains intact.
//
// This class is used to assist conversion of lists to vectors.
// ----------------------------------------------------------------------------------------
#include <vector>
#include <algorithm>
#include <stdexcept>

class {VectorHelperClassName}
{{
public:
	template<typename T>
	static int indexOf(std::vector<T> &list, T item)
	{{
		typename std::vector<T>::iterator it = std::find(list.begin(), list.end(), item);
		if (it != list.end())
			return std::distance(list.begin(), it);
		else
			return -1;
	}}

	template<typename T>
	static int indexOf(std::vector<T> &list, T item, int index)
	{{
		if (index <= list.size())
		{{
			typename std::vector<T>::iterator it = std::find(list.begin() + index, list.end(), item);
			if (it != list.end())
				return std::distance(list.begin(), it);
			else
				return -1;
		}}
		else
			throw std::runtime_error(""The 'index' parameter is greater than the vector size."");
	}}

	template<typename T>
	static int lastIndexOf(std::vector<T> &list, T item)
	{{
		typename std::vector<T>::reverse_iterator it = std::find(list.rbegin(), list.rend(), item);
		if (it != list.rend())
			return std::distance(it, list.rend()) - 1;
		else
			return -1;
	}}

	template<typename T>
	static int lastIndexOf(std::vector<T> &list, T item, int index)
	{{
		if (index < list.size())
		{{
			typename std::vector<T>::reverse_iterator it = std::find(list.rbegin() + (list.size() - index - 1), list.rend(), item);
			if (it != list.rend())
				return std::distance(it, list.rend()) - 1;
			else
				return -1;
		}}
		else
			throw std::runtime_error(""The 'index' parameter should be less than the vector size."");
	}}
}};";
	#endregion VectorHelperClass

	#region StringBuilderHelperClass

	/// <summary>
	/// The StringBuilder texts below write the class name StringBuilder literally instead of
	/// interpolating this property. Changing this value alone therefore doesn't rename the
	/// generated class.
	/// </summary>
	public static string StringBuilderHelperClassName => "StringBuilder";
	/// <summary>
	/// One header file name shared by all five StringBuilder text variants, including the
	/// std::u8string one.
	/// </summary>
	public static string StringBuilderHelperClassFileName => "brightfield_stringbuilder.h";
	/// <summary>
	/// std::wstring variant. Mutating members return shared_from_this(), so calls chain through the
	/// returned pointer, as in sb-&gt;append(x)-&gt;appendLine(). This requires the object to be
	/// owned by a std::shared_ptr, for example created with std::make_shared, before the first such
	/// call; otherwise shared_from_this throws std::bad_weak_ptr under C++17. privateString holds
	/// all content. The capacity constructors only call reserve, so the text stays empty or equal
	/// to initialString. Arguments already of type std::wstring use the non-template append and
	/// insert. Other values are formatted by the private stream-based toString, so append(42) adds
	/// L"42".
	/// </summary>
	public static string StringBuilderHelperClassTextForWideStringOptionSmartPointerVersion => $@"// ----------------------------------------------------------------------------------------
// Copyright © {CopyrightInfo.CopyrightYearRange(App.ProductName)} Brightfield Code Labs
// This class can be used by anyone provided that the copyright notice remains intact.
//
// This class is used to replace the .NET StringBuilder in C++.
// ----------------------------------------------------------------------------------------
#include <string>
#include <sstream>
#include <memory>

class StringBuilder : public std::enable_shared_from_this<StringBuilder>
{{
private:
	std::wstring privateString;

public:
	StringBuilder()
	{{
	}}

	StringBuilder(const std::wstring &initialString)
	{{
		privateString = initialString;
	}}

	StringBuilder(std::size_t capacity)
	{{
		ensureCapacity(capacity);
	}}

	StringBuilder(const std::wstring &initialString, std::size_t capacity)
	{{
		privateString = initialString;
		ensureCapacity(capacity);
	}}

	wchar_t operator [](std::size_t index)
	{{
		return privateString[index];
	}}

	std::shared_ptr<StringBuilder> append(const std::wstring &toAppend)
	{{
		privateString += toAppend;
		return shared_from_this();
	}}

	template<typename T>
	std::shared_ptr<StringBuilder> append(const T &toAppend)
	{{
		privateString += toString(toAppend);
		return shared_from_this();
	}}

	std::shared_ptr<StringBuilder> appendLine()
	{{
		privateString += L""\r\n"";
		return shared_from_this();
	}}

	std::shared_ptr<StringBuilder> appendLine(const std::wstring &toAppend)
	{{
		privateString += toAppend + L""\r\n"";
		return shared_from_this();
	}}

	std::shared_ptr<StringBuilder> insert(std::size_t position, const std::wstring &toInsert)
	{{
		privateString.insert(position, toInsert);
		return shared_from_this();
	}}

	template<typename T>
	std::shared_ptr<StringBuilder> insert(std::size_t position, const T &toInsert)
	{{
		privateString.insert(position, toString(toInsert));
		return shared_from_this();
	}}

	std::wstring toString()
	{{
		return privateString;
	}}

	std::wstring toString(std::size_t start, std::size_t length)
	{{
		return privateString.substr(start, length);
	}}

	std::size_t length()
	{{
		return privateString.length();
	}}

	void setLength(std::size_t newLength)
	{{
		privateString.resize(newLength);
	}}

	std::size_t capacity()
	{{
		return privateString.capacity();
	}}

	void ensureCapacity(std::size_t minimumCapacity)
	{{
		privateString.reserve(minimumCapacity);
	}}

	std::size_t maxCapacity()
	{{
		return privateString.max_size();
	}}

	void clear()
	{{
		privateString.clear();
	}}

	std::shared_ptr<StringBuilder> remove(std::size_t start, std::size_t length)
	{{
		privateString.erase(start, length);
		return shared_from_this();
	}}

	std::shared_ptr<StringBuilder> replace(const std::wstring &oldString, const std::wstring &newString)
	{{
		std::size_t pos = 0;
		while ((pos = privateString.find(oldString, pos)) != std::wstring::npos)
		{{
			privateString.replace(pos, oldString.length(), newString);
			pos += newString.length();
		}}
		return shared_from_this();
	}}

private:
	template<typename T>
	static std::wstring toString(const T &subject)
	{{
		std::wostringstream ss;
		ss << subject;
		return ss.str();
	}}
}};";

	/// <summary>
	/// std::string variant with the same members. appendLine adds "\r\n" on every platform rather
	/// than a platform line ending. operator[] returns the character by value through
	/// std::string::operator[], so it doesn't range-check and can't change the content.
	/// toString(start, length) and remove(start, length) follow substr and erase: length is clamped
	/// to what remains, and a start past the end throws std::out_of_range. On "hello", toString(3,
	/// 10) gives "lo" and remove(1, 3) leaves "ho". setLength truncates when shorter and pads with
	/// null characters when longer.
	/// </summary>
	public static string StringBuilderHelperClassTextForNarrowStringOptionSmartPointerVersion => $@"// ----------------------------------------------------------------------------------------
// Copyright © {CopyrightInfo.CopyrightYearRange(App.ProductName)} Brightfield Code Labs
// This class can be used by anyone provided that the copyright notice remains intact.
//
// This class is used to replace the .NET StringBuilder in C++.
// ----------------------------------------------------------------------------------------
#include <string>
#include <sstream>
#include <memory>

class StringBuilder : public std::enable_shared_from_this<StringBuilder>
{{
private:
	std::string privateString;

public:
	StringBuilder()
	{{
	}}

	StringBuilder(const std::string &initialString)
	{{
		privateString = initialString;
	}}

	StringBuilder(std::size_t capacity)
	{{
		ensureCapacity(capacity);
	}}

	StringBuilder(const std::string &initialString, std::size_t capacity)
	{{
		privateString = initialString;
		ensureCapacity(capacity);
	}}

	char operator [](std::size_t index)
	{{
		return privateString[index];
	}}

	std::shared_ptr<StringBuilder> append(const std::string &toAppend)
	{{
		privateString += toAppend;
		return shared_from_this();
	}}

	template<typename T>
	std::shared_ptr<StringBuilder> append(const T &toAppend)
	{{
		privateString += toString(toAppend);
		return shared_from_this();
	}}

	std::shared_ptr<StringBuilder> appendLine()
	{{
		privateString += ""\r\n"";
		return shared_from_this();
	}}

	std::shared_ptr<StringBuilder> appendLine(const std::string &toAppend)
	{{
		privateString += toAppend + ""\r\n"";
		return shared_from_this();
	}}

	std::shared_ptr<StringBuilder> insert(std::size_t position, const std::string &toInsert)
	{{
		privateString.insert(position, toInsert);
		return shared_from_this();
	}}

	template<typename T>
	std::shared_ptr<StringBuilder> insert(std::size_t position, const T &toInsert)
	{{
		privateString.insert(position, toString(toInsert));
		return shared_from_this();
	}}

	std::string toString()
	{{
		return privateString;
	}}

	std::string toString(std::size_t start, std::size_t length)
	{{
		return privateString.substr(start, length);
	}}

	std::size_t length()
	{{
		return privateString.length();
	}}

	void setLength(std::size_t newLength)
	{{
		privateString.resize(newLength);
	}}

	std::size_t capacity()
	{{
		return privateString.capacity();
	}}

	void ensureCapacity(std::size_t minimumCapacity)
	{{
		privateString.reserve(minimumCapacity);
	}}

	std::size_t maxCapacity()
	{{
		return privateString.max_size();
	}}

	void clear()
	{{
		privateString.clear();
	}}

	std::shared_ptr<StringBuilder> remove(std::size_t start, std::size_t length)
	{{
		privateString.erase(start, length);
		return shared_from_this();
	}}

	std::shared_ptr<StringBuilder> replace(const std::string &oldString, const std::string &newString)
	{{
		std::size_t pos = 0;
		while ((pos = privateString.find(oldString, pos)) != std::string::npos)
		{{
			privateString.replace(pos, oldString.length(), newString);
			pos += newString.length();
		}}
		return shared_from_this();
	}}

private:
	template<typename T>
	static std::string toString(const T &subject)
	{{
		std::ostringstream ss;
		ss << subject;
		return ss.str();
	}}
}};";

	/// <summary>
	/// std::u16string variant. The private toString formats values with the narrow
	/// std::ostringstream and decodes the UTF-8 result to UTF-16 through wstring_convert with
	/// codecvt_utf8_utf16, so append(3.5) adds u"3.5". from_bytes throws std::range_error if that
	/// text isn't valid UTF-8. replace resumes each search after the inserted text. Replacing u"ab"
	/// with u"b" in u"aab" changes position 1, leaving u"ab", then searches again from position 2
	/// and stops. The u"ab" formed by the join therefore stays.
	/// </summary>
	public static string StringBuilderHelperClassTextForU16StringOptionSmartPointerVersion => $@"// ----------------------------------------------------------------------------------------
// Copyright © {CopyrightInfo.CopyrightYearRange(App.ProductName)} Brightfield Code Labs
// This class can be used by anyone provided that the copyright notice remains intact.
//
// This class is used to replace the .NET StringBuilder in C++.
// ----------------------------------------------------------------------------------------
#include <string>
#include <sstream>
#include <codecvt>
#include <locale>
#include <memory>

class StringBuilder : public std::enable_shared_from_this<StringBuilder>
{{
private:
	std::u16string privateString;

public:
	StringBuilder()
	{{
	}}

	StringBuilder(const std::u16string &initialString)
	{{
		privateString = initialString;
	}}

	StringBuilder(std::size_t capacity)
	{{
		ensureCapacity(capacity);
	}}

	StringBuilder(const std::u16string &initialString, std::size_t capacity)
	{{
		privateString = initialString;
		ensureCapacity(capacity);
	}}

	char16_t operator [](std::size_t index)
	{{
		return privateString[index];
	}}

	std::shared_ptr<StringBuilder> append(const std::u16string &toAppend)
	{{
		privateString += toAppend;
		return shared_from_this();
	}}

	template<typename T>
	std::shared_ptr<StringBuilder> append(const T &toAppend)
	{{
		privateString += toString(toAppend);
		return shared_from_this();
	}}

	std::shared_ptr<StringBuilder> appendLine()
	{{
		privateString += u""\r\n"";
		return shared_from_this();
	}}

	std::shared_ptr<StringBuilder> appendLine(const std::u16string &toAppend)
	{{
		privateString += toAppend + u""\r\n"";
		return shared_from_this();
	}}

	std::shared_ptr<StringBuilder> insert(std::size_t position, const std::u16string &toInsert)
	{{
		privateString.insert(position, toInsert);
		return shared_from_this();
	}}

	template<typename T>
	std::shared_ptr<StringBuilder> insert(std::size_t position, const T &toInsert)
	{{
		privateString.insert(position, toString(toInsert));
		return shared_from_this();
	}}

	std::u16string toString()
	{{
		return privateString;
	}}

	std::u16string toString(std::size_t start, std::size_t length)
	{{
		return privateString.substr(start, length);
	}}

	std::size_t length()
	{{
		return privateString.length();
	}}

	void setLength(std::size_t newLength)
	{{
		privateString.resize(newLength);
	}}

	std::size_t capacity()
	{{
		return privateString.capacity();
	}}

	void ensureCapacity(std::size_t minimumCapacity)
	{{
		privateString.reserve(minimumCapacity);
	}}

	std::size_t maxCapacity()
	{{
		return privateString.max_size();
	}}

	void clear()
	{{
		privateString.clear();
	}}

	std::shared_ptr<StringBuilder> remove(std::size_t start, std::size_t length)
	{{
		privateString.erase(start, length);
		return shared_from_this();
	}}

	std::shared_ptr<StringBuilder> replace(const std::u16string &oldString, const std::u16string &newString)
	{{
		std::size_t pos = 0;
		while ((pos = privateString.find(oldString, pos)) != std::u16string::npos)
		{{
			privateString.replace(pos, oldString.length(), newString);
			pos += newString.length();
		}}
		return shared_from_this();
	}}

private:
	template<typename T>
	static std::u16string toString(const T &subject)
	{{
		std::ostringstream ss;
		ss << subject;
		std::wstring_convert<std::codecvt_utf8_utf16<char16_t>, char16_t> convert;
		return convert.from_bytes(ss.str());
	}}
}};";

	/// <summary>
	/// std::u32string variant. The private toString decodes the stream's UTF-8 output with
	/// codecvt_utf8&lt;char32_t&gt;, so each code point becomes one char32_t unit. length(),
	/// operator[] and all positions therefore count code points rather than UTF-8 or UTF-16 units.
	/// ensureCapacity forwards to reserve, so capacity() afterwards is at least the requested
	/// amount and may be larger. maxCapacity returns std::u32string::max_size(), which is a library
	/// limit rather than memory already allocated.
	/// </summary>
	public static string StringBuilderHelperClassTextForU32StringOptionSmartPointerVersion => $@"// ----------------------------------------------------------------------------------------
// Copyright © {CopyrightInfo.CopyrightYearRange(App.ProductName)} Brightfield Code Labs
// This class can be used by anyone provided that the copyright notice remains intact.
//
// This class is used to replace the .NET StringBuilder in C++.
// ----------------------------------------------------------------------------------------
#include <string>
#include <sstream>
#include <codecvt>
#include <locale>
#include <memory>

class StringBuilder : public std::enable_shared_from_this<StringBuilder>
{{
private:
	std::u32string privateString;

public:
	StringBuilder()
	{{
	}}

	StringBuilder(const std::u32string &initialString)
	{{
		privateString = initialString;
	}}

	StringBuilder(std::size_t capacity)
	{{
		ensureCapacity(capacity);
	}}

	StringBuilder(const std::u32string &initialString, std::size_t capacity)
	{{
		privateString = initialString;
		ensureCapacity(capacity);
	}}

	char32_t operator [](std::size_t index)
	{{
		return privateString[index];
	}}

	std::shared_ptr<StringBuilder> append(const std::u32string &toAppend)
	{{
		privateString += toAppend;
		return shared_from_this();
	}}

	template<typename T>
	std::shared_ptr<StringBuilder> append(const T &toAppend)
	{{
		privateString += toString(toAppend);
		return shared_from_this();
	}}

	std::shared_ptr<StringBuilder> appendLine()
	{{
		privateString += U""\r\n"";
		return shared_from_this();
	}}

	std::shared_ptr<StringBuilder> appendLine(const std::u32string &toAppend)
	{{
		privateString += toAppend + U""\r\n"";
		return shared_from_this();
	}}

	std::shared_ptr<StringBuilder> insert(std::size_t position, const std::u32string &toInsert)
	{{
		privateString.insert(position, toInsert);
		return shared_from_this();
	}}

	template<typename T>
	std::shared_ptr<StringBuilder> insert(std::size_t position, const T &toInsert)
	{{
		privateString.insert(position, toString(toInsert));
		return shared_from_this();
	}}

	std::u32string toString()
	{{
		return privateString;
	}}

	std::u32string toString(std::size_t start, std::size_t length)
	{{
		return privateString.substr(start, length);
	}}

	std::size_t length()
	{{
		return privateString.length();
	}}

	void setLength(std::size_t newLength)
	{{
		privateString.resize(newLength);
	}}

	std::size_t capacity()
	{{
		return privateString.capacity();
	}}

	void ensureCapacity(std::size_t minimumCapacity)
	{{
		privateString.reserve(minimumCapacity);
	}}

	std::size_t maxCapacity()
	{{
		return privateString.max_size();
	}}

	void clear()
	{{
		privateString.clear();
	}}

	std::shared_ptr<StringBuilder> remove(std::size_t start, std::size_t length)
	{{
		privateString.erase(start, length);
		return shared_from_this();
	}}

	std::shared_ptr<StringBuilder> replace(const std::u32string &oldString, const std::u32string &newString)
	{{
		std::size_t pos = 0;
		while ((pos = privateString.find(oldString, pos)) != std::u32string::npos)
		{{
			privateString.replace(pos, oldString.length(), newString);
			pos += newString.length();
		}}
		return shared_from_this();
	}}

private:
	template<typename T>
	static std::u32string toString(const T &subject)
	{{
		std::ostringstream ss;
		ss << subject;
		std::wstring_convert<std::codecvt_utf8<char32_t>, char32_t> convert;
		return convert.from_bytes(ss.str());
	}}
}};";

	/// <summary>
	/// This is the std::u8string variant. It needs C++20 for char8_t, and formatted values are
	/// copied unit by unit from the narrow stream.
	/// </summary>
	public static string StringBuilderHelperClassTextForU8StringOptionSmartPointerVersion => $@"// ----------------------------------------------------------------------------------------
// Copyright © {CopyrightInfo.CopyrightYearRange(App.ProductName)} Brightfield Code Labs
// This class can be used by anyone provided that the copyright notice remains intact.
//
// This class is used to replace the .NET StringBuilder in C++.
// ----------------------------------------------------------------------------------------
#include <string>
#include <sstream>
#include <codecvt>
#include <locale>
#include <memory>

class StringBuilder : public std::enable_shared_from_this<StringBuilder>
{{
private:
	std::u8string privateString;

public:
	StringBuilder()
	{{
	}}

	StringBuilder(const std::u8string &initialString)
	{{
		privateString = initialString;
	}}

	StringBuilder(std::size_t capacity)
	{{
		ensureCapacity(capacity);
	}}

	StringBuilder(const std::u8string &initialString, std::size_t capacity)
	{{
		privateString = initialString;
		ensureCapacity(capacity);
	}}

	char8_t operator [](std::size_t index)
	{{
		return privateString[index];
	}}

	std::shared_ptr<StringBuilder> append(const std::u8string &toAppend)
	{{
		privateString += toAppend;
		return shared_from_this();
	}}

	template<typename T>
	std::shared_ptr<StringBuilder> append(const T &toAppend)
	{{
		privateString += toString(toAppend);
		return shared_from_this();
	}}

	std::shared_ptr<StringBuilder> appendLine()
	{{
		privateString += u8""\r\n"";
		return shared_from_this();
	}}

	std::shared_ptr<StringBuilder> appendLine(const std::u8string &toAppend)
	{{
		privateString += toAppend + u8""\r\n"";
		return shared_from_this();
	}}

	std::shared_ptr<StringBuilder> insert(std::size_t position, const std::u8string &toInsert)
	{{
		privateString.insert(position, toInsert);
		return shared_from_this();
	}}

	template<typename T>
	std::shared_ptr<StringBuilder> insert(std::size_t position, const T &toInsert)
	{{
		privateString.insert(position, toString(toInsert));
		return shared_from_this();
	}}

	std::u8string toString()
	{{
		return privateString;
	}}

	std::u8string toString(std::size_t start, std::size_t length)
	{{
		return privateString.substr(start, length);
	}}

	std::size_t length()
	{{
		return privateString.length();
	}}

	void setLength(std::size_t newLength)
	{{
		privateString.resize(newLength);
	}}

	std::size_t capacity()
	{{
		return privateString.capacity();
	}}

	void ensureCapacity(std::size_t minimumCapacity)
	{{
		privateString.reserve(minimumCapacity);
	}}

	std::size_t maxCapacity()
	{{
		return privateString.max_size();
	}}

	void clear()
	{{
		privateString.clear();
	}}

	std::shared_ptr<StringBuilder> remove(std::size_t start, std::size_t length)
	{{
		privateString.erase(start, length);
		return shared_from_this();
	}}

	std::shared_ptr<StringBuilder> replace(const std::u8string &oldString, const std::u8string &newString)
	{{
		std::size_t pos = 0;
		while ((pos = privateString.find(oldString, pos)) != std::u8string::npos)
		{{
			privateString.replace(pos, oldString.length(), newString);
			pos += newString.length();
		}}
		return shared_from_this();
	}}

private:
	template<typename T>
	static std::u8string toString(const T &subject)
	{{
		std::ostringstream ss;
		ss << subject;
		std::string str = ss.str();
		return std::u8string(str.begin(), str.end());
	}}
}};";
	#endregion StringBuilderHelperClass
}
