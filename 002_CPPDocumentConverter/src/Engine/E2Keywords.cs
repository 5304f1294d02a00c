/// <summary>
/// The keywords under the names that the engine uses: its table numbers them in Keywords' order.
/// </summary>
internal static partial class Keywords
{
    public static string _g1128 => Abstract;
    public static string _g1129 => Auto;
    public static string Copyright_LorriVik_g1131 => Break;
    public static string _g1132 => Case;
    public static string _g1133 => Catch;
    public static string _g1134 => Class;
    public static string _g1135 => Const;
    public static string _g1137 => Default;
    public static string _g1138 => Do;
    public static string _g1139 => Else;
    public static string Copyright_LorriVik_g1141 => Enum;
    public static string ElvaLin_g1141 => Enum;
    public static string _g1143 => Extern;
    public static string _g1145 => Final;
    public static string _g1147 => For;
    public static string _g1149 => Get;
    public static string Copyright_LorriVik_g1151 => If;
    public static string _g1153 => Interface;
    public static string _g1154 => Internal;
    public static string Copyright_LorriVik_g1156 => New;
    public static string _g1159 => Operator;
    public static string Copyright_LorriVik_g1161 => Override;
    public static string _g1163 => Private;
    public static string _g1164 => Protected;
    public static string _g1165 => Public;
    public static string _g1168 => Return;
    public static string _g1169 => Sealed;
    public static string _g1170 => Set;
    public static string Copyright_LorriVik_g1171 => Static;
    public static string _g1172 => Struct;
    public static string _g1174 => Switch;
    public static string _g1175 => This;
    public static string ElvaLin_g1176 => Throw;
    public static string Copyright_LorriVik_g1176 => Throw;
    public static string _g1179 => Try;
    public static string _g1183 => Virtual;
    public static string _g1184 => Void;
    public static string _g1185 => While;
}
