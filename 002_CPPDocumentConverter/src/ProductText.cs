/*
 * Supplies fixed strings. Most methods pass a hard-coded literal through StringDecoder.Decode and
 * return the result. EncodedText7, EncodedText8 and EncodedText9 return their literals undecoded;
 * Text8 and Text9 decode the matching EncodedText result, and Ellipsis returns "..." as is.
 * DebuggerHidden on every member keeps the debugger from stepping into them.
 */
using System.Diagnostics;

public static class ProductText
{
	[DebuggerHidden]
	public static string Text1()
	{
		return StringDecoder.Decode("ibsesrearwotgfeobsa ostichpte leesauc nootp ndrepzcihraoahrteumac redniot Methrtl ktwoanp fsoio sdaenrcertbndeo nerdbosce rneomidtsacrottsdilgeepra uerhnTTsid");
	}

	[DebuggerHidden]
	internal static string Text2()
	{
		return StringDecoder.Decode("yHClVmotMhk.ocPrnLtN");
	}

	[DebuggerHidden]
	public static string Text3()
	{
		return StringDecoder.Decode("pOr.jcmnbId x,psunFojirtTuflDoiSo reWr2aowytufgo4Sa AenlbbFidgSnlaDTe c©xtUhygrirrRyopkopCgVon");
	}

	[DebuggerHidden]
	internal static string Text4()
	{
		return StringDecoder.Decode("UmneSdOoHcl_EgzeqrN_JdwrNa_dRndaKtGsQjCs");
	}

	[DebuggerHidden]
	internal static string Text5()
	{
		return StringDecoder.Decode("uyhrsenbPmGugnn_GrkegdQrWownSH");
	}

	[DebuggerHidden]
	internal static string Text6()
	{
		return StringDecoder.Decode("XppstkociiEtxDfB");
	}

	[DebuggerHidden]
	internal static string EncodedText7()
	{
		return "klaesdkoqcf_egbebri_ndaeptuardmiblgatvznxisxds";
	}

	/// <summary>
	/// Decoding the value from EncodedText8 keeps one literal behind both the raw and the decoded
	/// form.
	/// </summary>
	[DebuggerHidden]
	public static string Text8()
	{
		return StringDecoder.Decode(EncodedText8());
	}

	[DebuggerHidden]
	public static string EncodedText8()
	{
		return "sochmcmtdiawpsp_sltloihkehop";
	}

	/// <summary>
	/// Follows the same pattern as Text8, using EncodedText9.
	/// </summary>
	[DebuggerHidden]
	public static string Text9()
	{
		return StringDecoder.Decode(EncodedText9());
	}

	[DebuggerHidden]
	public static string EncodedText9()
	{
		return "iso?!riestjruebvpneoacq lswiphftz cetdiawmp soghkWehoP";
	}

	[DebuggerHidden]
	public static string Text10()
	{
		return StringDecoder.Decode("pOrsunFojirtTuflDoiSo reWr2aowytufgo4Sa AenlbbFidgSnlaDTe UtycrartRnoopCgVon");
	}

	[DebuggerHidden]
	public static string Text11()
	{
		return StringDecoder.Decode("LbLebtCijsYbxeDwL CrzuuoJ RtViVssiPvp C,lnsoQiEtcixdFEO vmvuSiGmoemrePo WezhptA peOshaIhDcCrMuppo aozTIUwz");
	}

	[DebuggerHidden]
	internal static string Text12()
	{
		return StringDecoder.Decode("CXlnMoAiltriudDEK XePeYrWFd veKhbtu wrOotfm  tvuYpzttuEor hdVeowVoAlBlCaF deXhHtE pfzoR GdBnPEaptS");
	}

	[DebuggerHidden]
	public static string Text13()
	{
		return StringDecoder.Decode("LBHnooHiTtaipdCEn weLeKrgFrvUk");
	}

	[DebuggerHidden]
	internal static string Text14()
	{
		return StringDecoder.Decode("BQ tmuUpMtRuMoW rnBoAiqsprAeavcnHoocn SsUtKiomiiblRJLe");
	}

	[DebuggerHidden]
	internal static string Text15()
	{
		return StringDecoder.Decode("AS tkedpapPianCsS prreYpc jsPeHnKiKlAODj");
	}

	[DebuggerHidden]
	internal static string Text16()
	{
		return StringDecoder.Decode("W LeTlBiKfT OrjeWpD lsUeRnPiPlVTIY");
	}

	/// <summary>
	/// Returns the same three-dot token that Messages templates use as their placeholder.
	/// </summary>
	[DebuggerHidden]
	internal static string Ellipsis()
	{
		return "...";
	}
}
