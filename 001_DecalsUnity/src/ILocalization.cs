/*
 * Read-only text properties named String1 through String237, with no gaps in the numbering, no
 * setters and no methods. Each implementer returns one string per property, and callers choose
 * text by property name rather than by a runtime index. Because this is an interface without
 * default bodies, adding a property here forces every implementing class to add it too, and
 * removing one breaks every caller that reads it.
 */
using System.Dynamic;
using UnityEngine;

public interface ILocalization
{
	/// <summary>
	/// The numbers are part of the property names only; nothing here maps them to an array or a
	/// lookup table.
	/// </summary>
	string String1 { get; }

	string String2 { get; }

	string String3 { get; }

	string String4 { get; }

	string String5 { get; }

	string String6 { get; }

	string String7 { get; }

	string String8 { get; }

	string String9 { get; }

	string String10 { get; }

	string String11 { get; }

	string String12 { get; }

	string String13 { get; }

	string String14 { get; }

	string String15 { get; }

	string String16 { get; }

	string String17 { get; }

	string String18 { get; }

	string String19 { get; }

	string String20 { get; }

	string String21 { get; }

	string String22 { get; }

	string String23 { get; }

	string String24 { get; }

	string String25 { get; }

	string String26 { get; }

	string String27 { get; }

	string String28 { get; }

	string String29 { get; }

	string String30 { get; }

	string String31 { get; }

	string String32 { get; }

	string String33 { get; }

	string String34 { get; }

	string String35 { get; }

	string String36 { get; }

	string String37 { get; }

	string String38 { get; }

	string String39 { get; }

	string String40 { get; }

	string String41 { get; }

	string String42 { get; }

	string String43 { get; }

	string String44 { get; }

	string String45 { get; }

	string String46 { get; }

	string String47 { get; }

	string String48 { get; }

	string String49 { get; }

	string String50 { get; }

	string String51 { get; }

	string String52 { get; }

	string String53 { get; }

	string String54 { get; }

	string String55 { get; }

	string String56 { get; }

	string String57 { get; }

	string String58 { get; }

	string String59 { get; }

	string String60 { get; }

	string String61 { get; }

	string String62 { get; }

	string String63 { get; }

	string String64 { get; }

	string String65 { get; }

	string String66 { get; }

	string String67 { get; }

	string String68 { get; }

	string String69 { get; }

	string String70 { get; }

	string String71 { get; }

	string String72 { get; }

	string String73 { get; }

	string String74 { get; }

	string String75 { get; }

	string String76 { get; }

	string String77 { get; }

	string String78 { get; }

	string String79 { get; }

	string String80 { get; }

	string String81 { get; }

	string String82 { get; }

	string String83 { get; }

	string String84 { get; }

	string String85 { get; }

	string String86 { get; }

	string String87 { get; }

	string String88 { get; }

	string String89 { get; }

	string String90 { get; }

	string String91 { get; }

	string String92 { get; }

	string String93 { get; }

	string String94 { get; }

	string String95 { get; }

	string String96 { get; }

	string String97 { get; }

	string String98 { get; }

	string String99 { get; }

	string String100 { get; }

	string String101 { get; }

	string String102 { get; }

	string String103 { get; }

	string String104 { get; }

	string String105 { get; }

	string String106 { get; }

	string String107 { get; }

	string String108 { get; }

	string String109 { get; }

	string String110 { get; }

	string String111 { get; }

	string String112 { get; }

	string String113 { get; }

	string String114 { get; }

	string String115 { get; }

	string String116 { get; }

	string String117 { get; }

	string String118 { get; }

	string String119 { get; }

	string String120 { get; }

	string String121 { get; }

	string String122 { get; }

	string String123 { get; }

	string String124 { get; }

	string String125 { get; }

	string String126 { get; }

	string String127 { get; }

	string String128 { get; }

	string String129 { get; }

	string String130 { get; }

	string String131 { get; }

	string String132 { get; }

	string String133 { get; }

	string String134 { get; }

	string String135 { get; }

	string String136 { get; }

	string String137 { get; }

	string String138 { get; }

	string String139 { get; }

	string String140 { get; }

	string String141 { get; }

	string String142 { get; }

	string String143 { get; }

	string String144 { get; }

	string String145 { get; }

	string String146 { get; }

	string String147 { get; }

	string String148 { get; }

	string String149 { get; }

	string String150 { get; }

	string String151 { get; }

	string String152 { get; }

	string String153 { get; }

	string String154 { get; }

	string String155 { get; }

	string String156 { get; }

	string String157 { get; }

	string String158 { get; }

	string String159 { get; }

	string String160 { get; }

	string String161 { get; }

	string String162 { get; }

	string String163 { get; }

	string String164 { get; }

	string String165 { get; }

	string String166 { get; }

	string String167 { get; }

	string String168 { get; }

	string String169 { get; }

	string String170 { get; }

	string String171 { get; }

	string String172 { get; }

	string String173 { get; }

	string String174 { get; }

	string String175 { get; }

	string String176 { get; }

	string String177 { get; }

	string String178 { get; }

	string String179 { get; }

	string String180 { get; }

	string String181 { get; }

	string String182 { get; }

	string String183 { get; }

	string String184 { get; }

	string String185 { get; }

	string String186 { get; }

	string String187 { get; }

	string String188 { get; }

	string String189 { get; }

	string String190 { get; }

	string String191 { get; }

	string String192 { get; }

	string String193 { get; }

	string String194 { get; }

	string String195 { get; }

	string String196 { get; }

	string String197 { get; }

	string String198 { get; }

	string String199 { get; }

	string String200 { get; }

	string String201 { get; }

	string String202 { get; }

	string String203 { get; }

	string String204 { get; }

	string String205 { get; }

	string String206 { get; }

	string String207 { get; }

	string String208 { get; }

	string String209 { get; }

	string String210 { get; }

	string String211 { get; }

	string String212 { get; }

	string String213 { get; }

	string String214 { get; }

	string String215 { get; }

	string String216 { get; }

	string String217 { get; }

	string String218 { get; }

	string String219 { get; }

	string String220 { get; }

	string String221 { get; }

	string String222 { get; }

	string String223 { get; }

	string String224 { get; }

	string String225 { get; }

	string String226 { get; }

	string String227 { get; }

	string String228 { get; }

	string String229 { get; }

	string String230 { get; }

	string String231 { get; }

	string String232 { get; }

	string String233 { get; }

	string String234 { get; }

	string String235 { get; }

	string String236 { get; }

	/// <summary>
	/// String237 is the highest-numbered property in the set.
	/// </summary>
	string String237 { get; }
}
