/*
 * Reads a design block from a BladeGen text file and copies its values into this object's project
 * properties. ImportBGDFile works in two phases. First it scans for a marker line and parses the
 * strictly ordered lines after it into locals, throwing a UserReadableFailureException at the
 * first keyword or number it rejects. Only after a complete block has been read does it take the
 * container write lock and write the properties, so a file rejected while parsing leaves the
 * project unchanged. A units flag near the end of the block decides whether lengths, pressures,
 * temperatures, flows and viscosity get SI or imperial units.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.Units;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.TurboSystem.CCDInterface;
using Melmedex.TurboSystem.VistaCommonTools;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Melmedex.TurboSystem.TSBase.Data
{
	public partial class VistaCCDBladeDesign : VistaToolsDataObject, IVistaCCDBladeDesign, IVistaToolsExport, IVistaToolsBGDImport
	{
		/// <summary>
		/// Parses the block as a fixed sequence: version, gas model, stagnation state, gas
		/// constant, ratio of specific heats, efficiency option, clearance option with vane data,
		/// velocity and angle data, preswirl, shroud inlet, stacking, backsweep, mass flow, speed,
		/// leading edge inclination, geometry flag, six option keywords, the optimised shroud flag,
		/// units, rake angle and impeller length. Each optional sub-line is present only after the
		/// keyword that needs it. Because FileMode.Open is used, a missing file makes the
		/// FileStream constructor throw before anything is parsed.
		/// </summary>
		public void ImportBGDFile(IFullContext context, string filename)
		{
			bool blockRead = false;
			string text = null;
			// Holds the non-empty whitespace-separated tokens of the current multi-value line; it
			// is cleared and refilled for each such line, so list[i] always refers to the line
			// just read.
			List<string> list = new List<string>();
			// Each value below starts at a default and is changed only by the branch of the block
			// that reads it. For example, etaPoly stays 0 under the correlation efficiency option
			// and clearRatio stays 0 under dimensional clearance. The write phase writes such
			// values only under the option that read them.
			float fileVersion = 0f;
			GasPropsTypes.GasModelType gasModelType = GasPropsTypes.GasModelType.IDEAL_GAS;
			float stagPressure = 0f;
			float stagTemp = 0f;
			float gasConstant = 0f;
			float gamma = 0f;
			VistaCCDOptionTypes.EtaType etaType = VistaCCDOptionTypes.EtaType.EfficiencyCorrel;
			VistaCCDOptionTypes.EtaUserType etaUserType = VistaCCDOptionTypes.EtaUserType.ENTUUSER;
			float pressureRatio = 0f;
			float etaPoly = 0f;
			float etaIsen = 0f;
			float chokeMargin = 0f;
			VistaCCDOptionTypes.EtaCorrelType correlationOption = VistaCCDOptionTypes.EtaCorrelType.CORRELCR;
			bool reCorrectOpt = true;
			VistaCommonTypes.ClearanceType clearanceType = VistaCommonTypes.ClearanceType.RATIO;
			float hubDiameter = 0f;
			int nMain = 0;
			int nSplit = 0;
			float thkHub = 0f;
			float thkShr = 0f;
			float clearRatio = 0f;
			float clearance = 0f;
			float merVelGrad = 0f;
			float incidence = 0f;
			float relVelRatio = 0f;
			float alpha3 = 0f;
			// These integer codes are set while parsing and mapped to enum values in the write
			// phase: preswirl is 1 to 4 as read from the file; shroud option 0 is diameter, 1 is
			// angle, 2 is optimise; stacking 0 is centroid, 1 is trailing, 2 is suction.
			int preswirlOption = 0;
			float vwRatio = 0f;
			int shroudDiameterOption = 0;
			float shroudAngle = 0f;
			float shroudDiameter = 0f;
			float hubVaneAngle = 0f;
			int stackingOption = 0;
			float backsweepAngle = 0f;
			float massFlow = 0f;
			float omega = 0f;
			float leInclination = 0f;
			// Must be 2 or 3; it only decides, just before the units flag, whether four lines are
			// skipped.
			int geometryFlag = 0;
			VistaCommonTypes.ImpellerType impeller = VistaCommonTypes.ImpellerType.UNSPECIFIED;
			VistaCCDOptionTypes.DiffuserType diffuserType = VistaCCDOptionTypes.DiffuserType.VANED;
			bool tipCorrectOpt = false;
			VistaCommonTypes.RoughnessType surfaceFinish = VistaCommonTypes.RoughnessType.UNIFORM;
			GasPropsTypes.ViscosityType viscosityOption = GasPropsTypes.ViscosityType.SUTHERLAND;
			float viscosity = 0f;
			VistaCCDOptionTypes.EtaImpType impellerEfficiencyOption = VistaCCDOptionTypes.EtaImpType.IMPEFFLINK;
			float etaIsenImp = 0f;
			VistaCCDOptionTypes.PIFType pifOption = VistaCCDOptionTypes.PIFType.PIFCORREL;
			float pifUser = 0f;
			bool sIunits = false;
			float rakeAngle = 0f;
			float impellerLength = 0f;
			// The using disposes the stream when parsing ends, including when a parse exception
			// leaves the method.
			using (FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read))
			{
				StreamReader streamReader = new StreamReader(fileStream);
				// Fixing en-US makes '.' the decimal separator whatever the machine's current
				// culture is; under a culture with a comma separator, "1.4" could otherwise fail
				// to parse.
				IFormatProvider formatProvider = new CultureInfo("en-US");
				streamReader.BaseStream.Seek(0L, SeekOrigin.Begin);
				// Every line without the marker is skipped. After a block is parsed the loop keeps
				// scanning, so a later marker starts another block whose values overwrite the
				// earlier ones; values that the later block's branches do not read keep the
				// earlier block's values.
				while ((text = streamReader.ReadLine()) != null)
				{
					if (!text.Contains("$$$VistaCCD"))
					{
						continue;
					}
					// The line after the marker is the version, which must parse and be at least
					// 12: "11.5" is rejected and "12" is accepted. If the marker is the last line,
					// ReadLine returns null and text.ToString() throws a NullReferenceException
					// instead of the user message.
					text = streamReader.ReadLine();
					if (!float.TryParse(text.ToString(), NumberStyles.Float, formatProvider, out fileVersion) || fileVersion < 12f)
					{
						throw new UserReadableFailureException("Only import of version 12.0 files and above are supported.");
					}
					text = streamReader.ReadLine();
					// Keyword lines are matched exactly, case-sensitive and untrimmed, so "Real"
					// or "ideal " with a trailing space falls to the default branch, as does a
					// null line at end of file. "real" is followed by two lines that are read and
					// discarded; "ideal" by none.
					switch (text)
					{
					case "real":
						gasModelType = GasPropsTypes.GasModelType.REAL_GAS;
						text = streamReader.ReadLine();
						text = streamReader.ReadLine();
						break;
					case "ideal":
						gasModelType = GasPropsTypes.GasModelType.IDEAL_GAS;
						break;
					default:
						throw new UserReadableFailureException("Error reading the gas model. Please check the BladeGen file");
					}
					// Stagnation pressure must be positive, but stagnation temperature is only
					// checked for parsing, so zero or negative values pass. If a token line has
					// fewer tokens than are indexed, list[i] throws ArgumentOutOfRangeException
					// rather than the user message; this holds for every token line below.
					text = streamReader.ReadLine();
					list.Clear();
					// Splitting with a null separator splits on whitespace, and runs of spaces
					// produce empty strings that the Length check drops. For example, "  101325
					// 288.15" yields the two tokens "101325" and "288.15".
					foreach (string item in text.Split((char[])null))
					{
						if (item.Length > 0)
						{
							list.Add(item);
						}
					}
					if (!float.TryParse(list[0], NumberStyles.Float, formatProvider, out stagPressure) || stagPressure <= 0f)
					{
						throw new UserReadableFailureException("Error reading the stagnation pressure. Please check the BladeGen file");
					}
					if (!float.TryParse(list[1], NumberStyles.Float, formatProvider, out stagTemp))
					{
						throw new UserReadableFailureException("Error reading the stagnation temperature. Please check the BladeGen file");
					}
					// The gas constant and the ratio of specific heats each sit on a line of their
					// own, and both must be positive.
					text = streamReader.ReadLine();
					if (!float.TryParse(text, NumberStyles.Float, formatProvider, out gasConstant) || gasConstant <= 0f)
					{
						throw new UserReadableFailureException("Error reading the gas constant. Please check the BladeGen file");
					}
					text = streamReader.ReadLine();
					if (!float.TryParse(text, NumberStyles.Float, formatProvider, out gamma) || gamma <= 0f)
					{
						throw new UserReadableFailureException("Error reading the ratio of specific heats. Please check the BladeGen file");
					}
					// "U" and "I" read the same four tokens (pressure ratio, polytropic
					// efficiency, isentropic efficiency, choke margin) and differ only in the
					// EtaUserType stored. "C" instead reads a correlation code line, a Y/N
					// Reynolds correction line, and then only pressure ratio and choke margin.
					text = streamReader.ReadLine();
					switch (text)
					{
					case "U":
						etaType = VistaCCDOptionTypes.EtaType.EfficiencyUser;
						etaUserType = VistaCCDOptionTypes.EtaUserType.ENTUUSER;
						text = streamReader.ReadLine();
						list.Clear();
						foreach (string item in text.Split((char[])null))
						{
							if (item.Length > 0)
							{
								list.Add(item);
							}
						}
						if (!float.TryParse(list[0], NumberStyles.Float, formatProvider, out pressureRatio) || pressureRatio <= 0f)
						{
							throw new UserReadableFailureException("Error reading the pressure ratio. Please check the BladeGen file");
						}
						if (!float.TryParse(list[1], NumberStyles.Float, formatProvider, out etaPoly) || etaPoly <= 0f)
						{
							throw new UserReadableFailureException("Error reading the user-defined polytropic efficiency. Please check the BladeGen file");
						}
						if (!float.TryParse(list[2], NumberStyles.Float, formatProvider, out etaIsen) || etaIsen <= 0f)
						{
							throw new UserReadableFailureException("Error reading the user-defined isentropic efficiency. Please check the BladeGen file");
						}
						// A choke margin of 0 is allowed; in the write phase a margin that rounds
						// to 0 selects the incidence option instead of choke.
						if (!float.TryParse(list[3], NumberStyles.Float, formatProvider, out chokeMargin) || chokeMargin < 0f)
						{
							throw new UserReadableFailureException("Error reading the choke margin. Please check the BladeGen file");
						}
						break;
					case "I":
						etaType = VistaCCDOptionTypes.EtaType.EfficiencyUser;
						etaUserType = VistaCCDOptionTypes.EtaUserType.ENTSUSER;
						text = streamReader.ReadLine();
						list.Clear();
						foreach (string item in text.Split((char[])null))
						{
							if (item.Length > 0)
							{
								list.Add(item);
							}
						}
						if (!float.TryParse(list[0], NumberStyles.Float, formatProvider, out pressureRatio) || pressureRatio <= 0f)
						{
							throw new UserReadableFailureException("Error reading the pressure ratio. Please check the BladeGen file");
						}
						if (!float.TryParse(list[1], NumberStyles.Float, formatProvider, out etaPoly) || etaPoly <= 0f)
						{
							throw new UserReadableFailureException("Error reading the user-defined polytropic efficiency. Please check the BladeGen file");
						}
						if (!float.TryParse(list[2], NumberStyles.Float, formatProvider, out etaIsen) || etaIsen <= 0f)
						{
							throw new UserReadableFailureException("Error reading the user-defined isentropic efficiency. Please check the BladeGen file");
						}
						if (!float.TryParse(list[3], NumberStyles.Float, formatProvider, out chokeMargin) || chokeMargin < 0f)
						{
							throw new UserReadableFailureException("Error reading the choke margin. Please check the BladeGen file");
						}
						break;
					case "C":
						etaType = VistaCCDOptionTypes.EtaType.EfficiencyCorrel;
						// The correlation code must be exactly "CR", "CM" or "R"; "cr" is
						// rejected.
						text = streamReader.ReadLine();
						switch (text)
						{
						case "CR":
							correlationOption = VistaCCDOptionTypes.EtaCorrelType.CORRELCR;
							break;
						case "CM":
							correlationOption = VistaCCDOptionTypes.EtaCorrelType.CORRELCM;
							break;
						case "R":
							correlationOption = VistaCCDOptionTypes.EtaCorrelType.CORRELR;
							break;
						default:
							throw new UserReadableFailureException("Error reading the efficiency correlation option. Please check the BladeGen file");
						}
						text = streamReader.ReadLine();
						switch (text)
						{
						case "Y":
							reCorrectOpt = true;
							break;
						case "N":
							reCorrectOpt = false;
							break;
						default:
							throw new UserReadableFailureException("Error reading the Reynolds number correction option. Please check the BladeGen file");
						}
						text = streamReader.ReadLine();
						list.Clear();
						foreach (string item in text.Split((char[])null))
						{
							if (item.Length > 0)
							{
								list.Add(item);
							}
						}
						if (!float.TryParse(list[0], NumberStyles.Float, formatProvider, out pressureRatio) || pressureRatio <= 0f)
						{
							throw new UserReadableFailureException("Error reading the pressure ratio. Please check the BladeGen file");
						}
						if (!float.TryParse(list[1], NumberStyles.Float, formatProvider, out chokeMargin) || chokeMargin < 0f)
						{
							throw new UserReadableFailureException("Error reading the choke margin. Please check the BladeGen file");
						}
						break;
					default:
						throw new UserReadableFailureException("Error reading the stage efficiency option. Please check the BladeGen file");
					}
					// Both clearance keywords read six tokens in the same order: hub diameter,
					// main vanes, splitter vanes, hub thickness, shroud thickness and clearance.
					// Only the last token's meaning differs. Under "KOV" it is a ratio with 0 <= r
					// < 1; under "K" it is a length of at least 0.
					text = streamReader.ReadLine();
					switch (text)
					{
					case "KOV":
						clearanceType = VistaCommonTypes.ClearanceType.RATIO;
						text = streamReader.ReadLine();
						list.Clear();
						foreach (string item in text.Split((char[])null))
						{
							if (item.Length > 0)
							{
								list.Add(item);
							}
						}
						if (!float.TryParse(list[0], NumberStyles.Float, formatProvider, out hubDiameter) || hubDiameter < 0f)
						{
							throw new UserReadableFailureException("Error reading the hub diameter. Please check the BladeGen file");
						}
						// Vane counts use NumberStyles.Integer, so "12.0" is rejected here, unlike
						// the preswirl and geometry flags. At least 2 main vanes are required,
						// splitters may be 0, hub diameter may be 0, and both thicknesses must be
						// positive.
						if (!int.TryParse(list[1], NumberStyles.Integer, formatProvider, out nMain) || nMain < 2)
						{
							throw new UserReadableFailureException("Error reading the number of main vanes. Please check the BladeGen file");
						}
						if (!int.TryParse(list[2], NumberStyles.Integer, formatProvider, out nSplit) || nSplit < 0)
						{
							throw new UserReadableFailureException("Error reading the number of splitter vanes. Please check the BladeGen file");
						}
						if (!float.TryParse(list[3], NumberStyles.Float, formatProvider, out thkHub) || thkHub <= 0f)
						{
							throw new UserReadableFailureException("Error reading the hub vane thickness. Please check the BladeGen file");
						}
						if (!float.TryParse(list[4], NumberStyles.Float, formatProvider, out thkShr) || thkShr <= 0f)
						{
							throw new UserReadableFailureException("Error reading the shroud vane thickness. Please check the BladeGen file");
						}
						// The upper bound is exclusive: 0.999 is accepted and 1 is rejected.
						if (!float.TryParse(list[5], NumberStyles.Float, formatProvider, out clearRatio) || clearRatio < 0f || clearRatio >= 1.0)
						{
							throw new UserReadableFailureException("Error reading the tip clearance ratio. Please check the BladeGen file");
						}
						break;
					case "K":
						clearanceType = VistaCommonTypes.ClearanceType.DIMENSIONAL;
						text = streamReader.ReadLine();
						list.Clear();
						foreach (string item in text.Split((char[])null))
						{
							if (item.Length > 0)
							{
								list.Add(item);
							}
						}
						if (!float.TryParse(list[0], NumberStyles.Float, formatProvider, out hubDiameter) || hubDiameter < 0f)
						{
							throw new UserReadableFailureException("Error reading the hub diameter. Please check the BladeGen file");
						}
						if (!int.TryParse(list[1], NumberStyles.Integer, formatProvider, out nMain) || nMain < 2)
						{
							throw new UserReadableFailureException("Error reading the number of main vanes. Please check the BladeGen file");
						}
						if (!int.TryParse(list[2], NumberStyles.Integer, formatProvider, out nSplit) || nSplit < 0)
						{
							throw new UserReadableFailureException("Error reading the number of splitter vanes. Please check the BladeGen file");
						}
						if (!float.TryParse(list[3], NumberStyles.Float, formatProvider, out thkHub) || thkHub <= 0f)
						{
							throw new UserReadableFailureException("Error reading the hub vane thickness. Please check the BladeGen file");
						}
						if (!float.TryParse(list[4], NumberStyles.Float, formatProvider, out thkShr) || thkShr <= 0f)
						{
							throw new UserReadableFailureException("Error reading the shroud vane thickness. Please check the BladeGen file");
						}
						if (!float.TryParse(list[5], NumberStyles.Float, formatProvider, out clearance) || clearance < 0f)
						{
							throw new UserReadableFailureException("Error reading the tip clearance. Please check the BladeGen file");
						}
						break;
					default:
						throw new UserReadableFailureException("Error reading the tip clearance option. Please check the BladeGen file");
					}
					// This line has four tokens; both angles must lie in -90 to 90 inclusive, and
					// the gradient and velocity ratio must not be negative.
					text = streamReader.ReadLine();
					list.Clear();
					foreach (string item in text.Split((char[])null))
					{
						if (item.Length > 0)
						{
							list.Add(item);
						}
					}
					if (!float.TryParse(list[0], NumberStyles.Float, formatProvider, out merVelGrad) || merVelGrad < 0f)
					{
						throw new UserReadableFailureException("Error reading the meridional velocity gradient. Please check the BladeGen file");
					}
					if (!float.TryParse(list[1], NumberStyles.Float, formatProvider, out incidence) || incidence < -90f || incidence > 90f)
					{
						throw new UserReadableFailureException("Error reading the incidence. Please check the BladeGen file");
					}
					if (!float.TryParse(list[2], NumberStyles.Float, formatProvider, out relVelRatio) || relVelRatio < 0f)
					{
						throw new UserReadableFailureException("Error reading the relative velocity ratio. Please check the BladeGen file");
					}
					if (!float.TryParse(list[3], NumberStyles.Float, formatProvider, out alpha3) || alpha3 < -90f || alpha3 > 90f)
					{
						throw new UserReadableFailureException("Error reading the inlet gas angle. Please check the BladeGen file");
					}
					text = streamReader.ReadLine();
					list.Clear();
					foreach (string item in text.Split((char[])null))
					{
						if (item.Length > 0)
						{
							list.Add(item);
						}
					}
					// int.TryParse with NumberStyles.Float accepts a decimal point or exponent
					// only when the value is whole, so "2.0" gives 2 while "2.5" fails. The result
					// must be 1 to 4.
					if (!int.TryParse(list[0], NumberStyles.Float, formatProvider, out preswirlOption) || preswirlOption < 1 || preswirlOption > 4)
					{
						throw new UserReadableFailureException("Error reading the preswirl option. Please check the BladeGen file");
					}
					if (!float.TryParse(list[1], NumberStyles.Float, formatProvider, out vwRatio) || vwRatio < 0f)
					{
						throw new UserReadableFailureException("Error reading the whirl velocity ratio. Please check the BladeGen file");
					}
					// "D" is followed by a diameter line (at least 0) and "A" by an angle line
					// (-90 to 90). Either choice can still be replaced by the optimised shroud
					// flag read later.
					text = streamReader.ReadLine();
					switch (text)
					{
					case "D":
						shroudDiameterOption = 0;
						text = streamReader.ReadLine();
						if (!float.TryParse(text, NumberStyles.Float, formatProvider, out shroudDiameter) || shroudDiameter < 0f)
						{
							throw new UserReadableFailureException("Error reading the shroud inlet diameter. Please check the BladeGen file");
						}
						break;
					case "A":
						shroudDiameterOption = 1;
						text = streamReader.ReadLine();
						if (!float.TryParse(text, NumberStyles.Float, formatProvider, out shroudAngle) || shroudAngle < -90f || shroudAngle > 90f)
						{
							throw new UserReadableFailureException("Error reading the shroud inlet angle. Please check the BladeGen file");
						}
						break;
					default:
						throw new UserReadableFailureException("Error reading the shroud inlet diameter option. Please check the BladeGen file");
					}
					// Lower-case "c" has no further lines. Upper-case "S" is followed by a hub
					// vane angle line and then "t" or "s", which picks the stacking code 1 or 2.
					text = streamReader.ReadLine();
					switch (text)
					{
					case "c":
						stackingOption = 0;
						break;
					case "S":
						text = streamReader.ReadLine();
						if (!float.TryParse(text, NumberStyles.Float, formatProvider, out hubVaneAngle) || hubVaneAngle < -90f || hubVaneAngle > 90f)
						{
							throw new UserReadableFailureException("Error reading the hub vane inlet angle. Please check the BladeGen file");
						}
						text = streamReader.ReadLine();
						switch (text)
						{
						case "t":
							stackingOption = 1;
							break;
						case "s":
							stackingOption = 2;
							break;
						default:
							throw new UserReadableFailureException("Error reading the stacking option. Please check the BladeGen file");
						}
						break;
					default:
						throw new UserReadableFailureException("Error reading the stacking option. Please check the BladeGen file");
					}
					// Only "B" with an angle line is accepted. "D" has its own message, and the
					// mass flow ("M" or "P") and speed ("N" or "S") lines below follow the same
					// pattern.
					text = streamReader.ReadLine();
					switch (text)
					{
					case "B":
						text = streamReader.ReadLine();
						if (!float.TryParse(text, NumberStyles.Float, formatProvider, out backsweepAngle) || backsweepAngle < -90f || backsweepAngle > 90f)
						{
							throw new UserReadableFailureException("Error reading the backsweep angle. Please check the BladeGen file");
						}
						break;
					case "D":
						throw new UserReadableFailureException("User specified stage loading option is obsolete");
					default:
						throw new UserReadableFailureException("Error reading the backsweep angle option. Please check the BladeGen file");
					}
					text = streamReader.ReadLine();
					switch (text)
					{
					case "M":
						text = streamReader.ReadLine();
						if (!float.TryParse(text, NumberStyles.Float, formatProvider, out massFlow) || massFlow < 0f)
						{
							throw new UserReadableFailureException("Error reading the mass flow rate. Please check the BladeGen file");
						}
						break;
					case "P":
						throw new UserReadableFailureException("User specified power option is obsolete");
					default:
						throw new UserReadableFailureException("Error reading the user-specified mass flow option. Please check the BladeGen file");
					}
					// Speed only has to be non-negative; it is rounded to a whole number in the
					// write phase.
					text = streamReader.ReadLine();
					switch (text)
					{
					case "N":
						text = streamReader.ReadLine();
						if (!float.TryParse(text, NumberStyles.Float, formatProvider, out omega) || omega < 0f)
						{
							throw new UserReadableFailureException("Error reading the rotational speed. Please check the BladeGen file");
						}
						break;
					case "S":
						throw new UserReadableFailureException("User specified specific speed option is obsolete");
					default:
						throw new UserReadableFailureException("Error reading the user-specified rotational speed option. Please check the BladeGen file");
					}
					// The leading edge inclination must lie in 0 to 90 inclusive.
					text = streamReader.ReadLine();
					if (!float.TryParse(text, NumberStyles.Float, formatProvider, out leInclination) || leInclination < 0f || leInclination > 90f)
					{
						throw new UserReadableFailureException("Error reading the leading edge inclination. Please check the BladeGen file");
					}
					text = streamReader.ReadLine();
					if (!int.TryParse(text, NumberStyles.Float, formatProvider, out geometryFlag) || geometryFlag < 2 || geometryFlag > 3)
					{
						throw new UserReadableFailureException("Error reading the 2D geometry flag. Please check the BladeGen file");
					}
					text = streamReader.ReadLine();
					switch (text)
					{
					case "U":
						impeller = VistaCommonTypes.ImpellerType.UNSPECIFIED;
						break;
					case "S":
						impeller = VistaCommonTypes.ImpellerType.SPECIFIED;
						break;
					default:
						throw new UserReadableFailureException("Error reading the impeller type. Please check the BladeGen file");
					}
					text = streamReader.ReadLine();
					switch (text)
					{
					case "vaned":
						diffuserType = VistaCCDOptionTypes.DiffuserType.VANED;
						break;
					case "vless":
						diffuserType = VistaCCDOptionTypes.DiffuserType.VANELESS;
						break;
					default:
						throw new UserReadableFailureException("Error reading the diffuser type. Please check the BladeGen file");
					}
					// "KY" and "KN" are the only accepted tip correction keywords.
					text = streamReader.ReadLine();
					switch (text)
					{
					case "KY":
						tipCorrectOpt = true;
						break;
					case "KN":
						tipCorrectOpt = false;
						break;
					default:
						throw new UserReadableFailureException("Error reading the tip correction option. Please check the BladeGen file");
					}
					// "machined" maps to UNIFORM roughness and "cast" to VARIABLE.
					text = streamReader.ReadLine();
					switch (text)
					{
					case "machined":
						surfaceFinish = VistaCommonTypes.RoughnessType.UNIFORM;
						break;
					case "cast":
						surfaceFinish = VistaCommonTypes.RoughnessType.VARIABLE;
						break;
					default:
						throw new UserReadableFailureException("Error reading the surface roughness. Please check the BladeGen file");
					}
					// Only "viscuser" is followed by a value line, which must not be negative.
					text = streamReader.ReadLine();
					switch (text)
					{
					case "viscair":
						viscosityOption = GasPropsTypes.ViscosityType.SUTHERLAND;
						break;
					case "viscuser":
						viscosityOption = GasPropsTypes.ViscosityType.USER;
						text = streamReader.ReadLine();
						if (!float.TryParse(text, NumberStyles.Float, formatProvider, out viscosity) || viscosity < 0f)
						{
							throw new UserReadableFailureException("Error reading the user-defined viscosity. Please check the BladeGen file");
						}
						break;
					default:
						throw new UserReadableFailureException("Error reading the viscosity option. Please check the BladeGen file");
					}
					// Only "impeffuser" is followed by a value line, which must lie in 0 to 1
					// inclusive.
					text = streamReader.ReadLine();
					switch (text)
					{
					case "impefflink":
						impellerEfficiencyOption = VistaCCDOptionTypes.EtaImpType.IMPEFFLINK;
						break;
					case "impeffuser":
						impellerEfficiencyOption = VistaCCDOptionTypes.EtaImpType.IMPEFFUSER;
						text = streamReader.ReadLine();
						if (!float.TryParse(text, NumberStyles.Float, formatProvider, out etaIsenImp) || etaIsenImp < 0f || etaIsenImp > 1f)
						{
							throw new UserReadableFailureException("Error reading the user specified impeller efficiency. Please check the BladeGen file");
						}
						break;
					default:
						throw new UserReadableFailureException("Error reading the impeller efficiency option. Please check the BladeGen file");
					}
					// Only "pifuser" is followed by a value line, which must be at least 1, so
					// 0.98 is rejected.
					text = streamReader.ReadLine();
					switch (text)
					{
					case "pifcorrn":
						pifOption = VistaCCDOptionTypes.PIFType.PIFCORREL;
						break;
					case "pifuser":
						pifOption = VistaCCDOptionTypes.PIFType.PIFUSER;
						text = streamReader.ReadLine();
						if (!float.TryParse(text, NumberStyles.Float, formatProvider, out pifUser) || pifUser < 1f)
						{
							throw new UserReadableFailureException("Error reading the user specified power input factor. Please check the BladeGen file");
						}
						break;
					default:
						throw new UserReadableFailureException("Error reading the power input factor option. Please check the BladeGen file");
					}
					// "optD3_on" replaces the shroud code with 2 whatever "D" or "A" chose
					// earlier, and the diameter or angle read there is then not written.
					// "optD3_off" keeps the earlier choice.
					text = streamReader.ReadLine();
					switch (text)
					{
					case "optD3_off":
						break;
					case "optD3_on":
						shroudDiameterOption = 2;
						break;
					default:
						throw new UserReadableFailureException("Error reading the optimised shroud diameter flag. Please check the BladeGen file");
					}
					// With geometry flag 2, four lines are read and discarded before the units
					// flag; with 3, none are. Miscounting here shifts every following field, and
					// the units flag check would then fail.
					if (geometryFlag == 2)
					{
						text = streamReader.ReadLine();
						text = streamReader.ReadLine();
						text = streamReader.ReadLine();
						text = streamReader.ReadLine();
					}
					// The units flag is read near the end of the block, which is why dimensional
					// values are kept as plain numbers until the write phase attaches units.
					text = streamReader.ReadLine();
					switch (text)
					{
					case "SI":
						sIunits = true;
						break;
					case "IMP":
						sIunits = false;
						break;
					default:
						throw new UserReadableFailureException("Error reading the units flag. Please check the BladeGen file");
					}
					// Rake angle must lie in 0 to 90 inclusive, and impeller length only has to be
					// non-negative.
					text = streamReader.ReadLine();
					if (!float.TryParse(text, NumberStyles.Float, formatProvider, out rakeAngle) || rakeAngle < 0f || rakeAngle > 90f)
					{
						throw new UserReadableFailureException("Error reading the rake angle. Please check the BladeGen file");
					}
					text = streamReader.ReadLine();
					if (!float.TryParse(text, NumberStyles.Float, formatProvider, out impellerLength) || impellerLength < 0f)
					{
						throw new UserReadableFailureException("Error reading the impeller length ratio. Please check the BladeGen file");
					}
					// The loop then continues scanning for another marker.
					blockRead = true;
				}
			}
			// blockRead is set only after a block has been read to its last field, so a file
			// without the marker is rejected here. Nothing has been written to the design at that
			// point.
			if (!blockRead)
			{
				throw new UserReadableFailureException("No VistaCCD data found in BladeGen file.");
			}
			// The write lock covers every property write below and is released when the using
			// ends, also if one of the default branches throws. Every property is written on this
			// object's data reference.
			using (((IWriteLockContainer)context).ContainerWriteLock(Container.ContainerReference))
			{
				context.Project.SetProperty(GetDataReference(), "SIunits", sIunits);
				// MaterialPropsOption is first set to USER; for a real gas it is replaced with
				// IDEAL and a warning is shown, since the two lines that followed "real" were
				// discarded while parsing.
				context.Project.SetProperty(GetDataReference(), "MaterialPropsOption", GasPropsTypes.MaterialPropsType.USER);
				context.Project.SetProperty(GetDataReference(), "GasModelOption", gasModelType);
				if (gasModelType == GasPropsTypes.GasModelType.REAL_GAS)
				{
					context.Project.SetProperty(GetDataReference(), "MaterialPropsOption", GasPropsTypes.MaterialPropsType.IDEAL);
					ErrorMessage.showMessage(context, MessageType.Warning, "VistaCCD", Message.Format("Unable to import real gas material data.\n Please set the real gas material manually."), null);
				}
				// Math.Round(float, 3) widens to double and rounds with the default
				// midpoint-to-even rule. For example, gamma read as 1.4f (stored as 1.39999997...)
				// is written as 1.4. Most plain values below are rounded to three decimals this
				// way.
				context.Project.SetProperty(GetDataReference(), "GammaUser", Math.Round(gamma, 3));
				context.Project.SetProperty(GetDataReference(), "EfficiencyOption", etaType);
				// Only the chosen efficiency option's own sub-values are written, so etaPoly and
				// etaIsen are ignored under the correlation option.
				switch (etaType)
				{
				case VistaCCDOptionTypes.EtaType.EfficiencyUser:
					context.Project.SetProperty(GetDataReference(), "UserEfficiencyOption", etaUserType);
					context.Project.SetProperty(GetDataReference(), "EtaPolyUser", Math.Round(etaPoly, 3));
					context.Project.SetProperty(GetDataReference(), "EtaIsenUser", Math.Round(etaIsen, 3));
					break;
				case VistaCCDOptionTypes.EtaType.EfficiencyCorrel:
					context.Project.SetProperty(GetDataReference(), "CorrelationOption", correlationOption);
					context.Project.SetProperty(GetDataReference(), "ReCorrectOpt", reCorrectOpt);
					break;
				}
				// Every efficiency branch reads the pressure ratio, so it is written
				// unconditionally.
				context.Project.SetProperty(GetDataReference(), "PressureRatio", Math.Round(pressureRatio, 3));
				// The decision uses the rounded margin. A margin of 0.0004 rounds to 0.000, so the
				// incidence read from the file is written with the INCIDENCE option. A margin of
				// 0.05 selects CHOKE with ChokeUser 0.05, and the incidence is not written.
				if (Math.Round(chokeMargin, 3) > 0.0)
				{
					context.Project.SetProperty(GetDataReference(), "IncidenceOption", VistaCCDOptionTypes.IncidenceType.CHOKE);
					context.Project.SetProperty(GetDataReference(), "ChokeUser", Math.Round(chokeMargin, 3));
				}
				else
				{
					context.Project.SetProperty(GetDataReference(), "IncidenceOption", VistaCCDOptionTypes.IncidenceType.INCIDENCE);
					context.Project.SetProperty(GetDataReference(), "IncShrUser", new Quantity(Math.Round(incidence, 3), "degree"));
				}
				// A ratio is written as a plain number, while a dimensional clearance takes mm or
				// in from the units flag; for example, 0.5 in an "IMP" file becomes 0.5 in.
				context.Project.SetProperty(GetDataReference(), "ClearanceOption", clearanceType);
				switch (clearanceType)
				{
				case VistaCommonTypes.ClearanceType.RATIO:
					context.Project.SetProperty(GetDataReference(), "ClearRatioUser", Math.Round(clearRatio, 3));
					break;
				case VistaCommonTypes.ClearanceType.DIMENSIONAL:
					if (sIunits)
					{
						context.Project.SetProperty(GetDataReference(), "ClearUser", new Quantity(Math.Round(clearance, 3), "mm"));
					}
					else
					{
						context.Project.SetProperty(GetDataReference(), "ClearUser", new Quantity(Math.Round(clearance, 3), "in"));
					}
					break;
				}
				context.Project.SetProperty(GetDataReference(), "NMain", nMain);
				context.Project.SetProperty(GetDataReference(), "NSplit", nSplit);
				context.Project.SetProperty(GetDataReference(), "MerVelGrad", Math.Round(merVelGrad, 3));
				context.Project.SetProperty(GetDataReference(), "RelVelRatio", Math.Round(relVelRatio, 3));
				context.Project.SetProperty(GetDataReference(), "Alpha3", new Quantity(Math.Round(alpha3, 3), "degree"));
				// The codes map 1 to AXIAL, 2 to ZERO, 3 to EQUL and 4 to RATIO. Only RATIO also
				// writes the whirl velocity ratio. Parsing already limits the code to 1 to 4.
				switch (preswirlOption)
				{
				case 1:
					context.Project.SetProperty(GetDataReference(), "PreswirlOption", VistaCCDOptionTypes.PreswirlType.AXIAL);
					break;
				case 2:
					context.Project.SetProperty(GetDataReference(), "PreswirlOption", VistaCCDOptionTypes.PreswirlType.ZERO);
					break;
				case 3:
					context.Project.SetProperty(GetDataReference(), "PreswirlOption", VistaCCDOptionTypes.PreswirlType.EQUL);
					break;
				case 4:
					context.Project.SetProperty(GetDataReference(), "PreswirlOption", VistaCCDOptionTypes.PreswirlType.RATIO);
					context.Project.SetProperty(GetDataReference(), "VwRatioUser", Math.Round(vwRatio, 3));
					break;
				default:
					throw new UserReadableFailureException("Invalid input for preswirl option. Please check the BladeGen file.");
				}
				// Code 0 writes the diameter in mm or in, code 1 writes the angle in degrees, and
				// code 2 (set by "optD3_on") writes neither.
				switch (shroudDiameterOption)
				{
				case 0:
					context.Project.SetProperty(GetDataReference(), "ShroudDiameterOption", VistaCCDOptionTypes.ShroudDiameterType.Diameter);
					if (sIunits)
					{
						context.Project.SetProperty(GetDataReference(), "D3ShrUser", new Quantity(Math.Round(shroudDiameter, 3), "mm"));
					}
					else
					{
						context.Project.SetProperty(GetDataReference(), "D3ShrUser", new Quantity(Math.Round(shroudDiameter, 3), "in"));
					}
					break;
				case 1:
					context.Project.SetProperty(GetDataReference(), "ShroudDiameterOption", VistaCCDOptionTypes.ShroudDiameterType.Angle);
					context.Project.SetProperty(GetDataReference(), "BetaBlade3ShrUser", new Quantity(Math.Round(shroudAngle, 3), "degree"));
					break;
				case 2:
					context.Project.SetProperty(GetDataReference(), "ShroudDiameterOption", VistaCCDOptionTypes.ShroudDiameterType.Optimize);
					break;
				default:
					throw new UserReadableFailureException("Invalid input for inducer shroud diameter option. Please check the BladeGen file.");
				}
				// The hub vane angle is written only for codes 1 and 2, which are reached only
				// when the stacking keyword was "S" and so the angle was read.
				switch (stackingOption)
				{
				case 0:
					context.Project.SetProperty(GetDataReference(), "StackingOption", VistaCCDOptionTypes.StackingType.CENTROID);
					break;
				case 1:
					context.Project.SetProperty(GetDataReference(), "StackingOption", VistaCCDOptionTypes.StackingType.TRAILING);
					context.Project.SetProperty(GetDataReference(), "BetaBlade3HubUser", new Quantity(Math.Round(hubVaneAngle, 3), "degree"));
					break;
				case 2:
					context.Project.SetProperty(GetDataReference(), "StackingOption", VistaCCDOptionTypes.StackingType.SUCTION);
					context.Project.SetProperty(GetDataReference(), "BetaBlade3HubUser", new Quantity(Math.Round(hubVaneAngle, 3), "degree"));
					break;
				default:
					throw new UserReadableFailureException("Invalid input for stacking option. Please check the BladeGen file.");
				}
				// The backsweep angle read after "B" is stored as BetaBlade5.
				context.Project.SetProperty(GetDataReference(), "BetaBlade5", new Quantity(Math.Round(backsweepAngle, 3), "degree"));
				// Speed is rounded to whole rev/min. For example, 45000.6 becomes 45001, while
				// 45000.5 becomes 45000 under midpoint-to-even rounding.
				context.Project.SetProperty(GetDataReference(), "Omega", new Quantity(Math.Round(omega, 0), "rev min^-1"));
				context.Project.SetProperty(GetDataReference(), "LEInclinationUser", new Quantity(Math.Round(leInclination, 3), "degree"));
				context.Project.SetProperty(GetDataReference(), "Impeller", impeller);
				context.Project.SetProperty(GetDataReference(), "Diffuser", diffuserType);
				context.Project.SetProperty(GetDataReference(), "TipCorrectOpt", tipCorrectOpt);
				context.Project.SetProperty(GetDataReference(), "SurfaceFinish", surfaceFinish);
				context.Project.SetProperty(GetDataReference(), "ViscosityOption", viscosityOption);
				// Unlike the other values, viscosity is written unrounded, in m^2/s or ft^2/s
				// according to the units flag.
				if (viscosityOption == GasPropsTypes.ViscosityType.USER)
				{
					if (sIunits)
					{
						context.Project.SetProperty(GetDataReference(), "NuUser", new Quantity(viscosity, "m^2 s^-1"));
					}
					else
					{
						context.Project.SetProperty(GetDataReference(), "NuUser", new Quantity(viscosity, "ft^2 s^-1"));
					}
				}
				// EtaIsenImpUser and PIFUser below are written only when their user options were
				// chosen, since only those options read a value.
				context.Project.SetProperty(GetDataReference(), "ImpellerEfficiencyOption", impellerEfficiencyOption);
				if (impellerEfficiencyOption == VistaCCDOptionTypes.EtaImpType.IMPEFFUSER)
				{
					context.Project.SetProperty(GetDataReference(), "EtaIsenImpUser", Math.Round(etaIsenImp, 3));
				}
				context.Project.SetProperty(GetDataReference(), "PIFOption", pifOption);
				if (pifOption == VistaCCDOptionTypes.PIFType.PIFUSER)
				{
					context.Project.SetProperty(GetDataReference(), "PIFUser", Math.Round(pifUser, 3));
				}
				context.Project.SetProperty(GetDataReference(), "RakeAngle", new Quantity(Math.Round(rakeAngle, 3), "degree"));
				// The length option is always set to User, and the length is written as a plain
				// number rounded to three decimals.
				context.Project.SetProperty(GetDataReference(), "ImpellerLengthOption", VistaCommonTypes.ImpellerLengthType.User);
				context.Project.SetProperty(GetDataReference(), "ImpellerLength", Math.Round(impellerLength, 3));
				// The SI branch uses Pa, K, J/(kg K), mm and kg/s. The imperial branch uses psi,
				// degrees F, BTU/(lb F), in and lb/s. The imperial gas constant keeps five
				// decimals: 0.06855 stays 0.06855, whereas rounding to three would give 0.069.
				if (sIunits)
				{
					context.Project.SetProperty(GetDataReference(), "StagPressure", new Quantity(Math.Round(stagPressure, 3), "Pa"));
					context.Project.SetProperty(GetDataReference(), "StagTemp", new Quantity(Math.Round(stagTemp, 3), "K"));
					context.Project.SetProperty(GetDataReference(), "RUser", new Quantity(Math.Round(gasConstant, 3), "J kg^-1 K^-1"));
					context.Project.SetProperty(GetDataReference(), "D3Hub", new Quantity(Math.Round(hubDiameter, 3), "mm"));
					context.Project.SetProperty(GetDataReference(), "MassFlow", new Quantity(Math.Round(massFlow, 3), "kg s^-1"));
					context.Project.SetProperty(GetDataReference(), "ThkHub", new Quantity(Math.Round(thkHub, 3), "mm"));
					context.Project.SetProperty(GetDataReference(), "ThkShr", new Quantity(Math.Round(thkShr, 3), "mm"));
				}
				else
				{
					context.Project.SetProperty(GetDataReference(), "StagPressure", new Quantity(Math.Round(stagPressure, 3), "psi"));
					context.Project.SetProperty(GetDataReference(), "StagTemp", new Quantity(Math.Round(stagTemp, 3), "F"));
					context.Project.SetProperty(GetDataReference(), "RUser", new Quantity(Math.Round(gasConstant, 5), "BTU lb^-1 F^-1"));
					context.Project.SetProperty(GetDataReference(), "D3Hub", new Quantity(Math.Round(hubDiameter, 3), "in"));
					context.Project.SetProperty(GetDataReference(), "MassFlow", new Quantity(Math.Round(massFlow, 3), "lb s^-1"));
					context.Project.SetProperty(GetDataReference(), "ThkHub", new Quantity(Math.Round(thkHub, 3), "in"));
					context.Project.SetProperty(GetDataReference(), "ThkShr", new Quantity(Math.Round(thkShr, 3), "in"));
				}
			}
		}
	}
}
