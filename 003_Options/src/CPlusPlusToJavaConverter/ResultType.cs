/*
 * Base record for one conversion outcome, which subclasses fill by implementing Convert and
 * ConvertBack. It keeps the success and fatal-error state, a message, a recommended output file
 * name and number, and a growing list of warnings. The setter methods overwrite the message and
 * output file and append their warning rather than replacing earlier ones. Copy makes a
 * member-wise clone and then gives the clone its own Warnings list, so warnings added afterwards
 * to either object stay separate.
 */
using System.Collections.Generic;

namespace CPlusPlusToJavaConverter
{
	internal abstract class ResultType
	{
		public readonly string TargetPath;
		public readonly bool IsGlobal;

		public abstract bool Convert(string text, bool isStatement, out string converted, out string message, out string warning);
		public abstract bool ConvertBack(string text, out string converted, out string message, out string warning);

		public bool Success {get; private set;}
		public bool FatalError {get; private set;}

		public string Message {get; protected set;}

		public string RecommendedOutputFileName {get; protected set;}
		public int RecommendedOutputFileNum {get; protected set;}

		public List<string> Warnings {get; private set;} = new List<string>();

		protected ResultType(string targetPath, bool isGlobal, bool success, bool fatalError, string message, string recommendedOutputFileName)
		{
			TargetPath = targetPath;
			IsGlobal = isGlobal;
			Success = success;
			FatalError = fatalError;
			// The file number is not passed in; each new result draws it from
			// ProgramInfo.Instance.NextOutputFileNumber, and the setter methods below can
			// overwrite it.
			RecommendedOutputFileNum = ProgramInfo.Instance.NextOutputFileNumber;
			Message = message;
			RecommendedOutputFileName = recommendedOutputFileName;
		}

		public ResultType Copy
		{
			get
			{
				var copy = (ResultType)MemberwiseClone();
				copy.Warnings = CollectionHelper.Copy<string>(Warnings, null);
				return copy;
			}
		}

		/// <summary>
		/// Of the setters, only Update also changes Success and FatalError.
		/// </summary>
		public void Update(string message, string outputFileName, int outputFileNum, string warning, bool success, bool fatalError)
		{
			Message = message;
			RecommendedOutputFileName = outputFileName;
			RecommendedOutputFileNum = outputFileNum;
			Warnings.Add(warning);
			Success = success;
			FatalError = fatalError;
		}

		public void SetWarningResult(string message, string outputFileName, int outputFileNum, string warning)
		{
			Message = message;
			RecommendedOutputFileName = outputFileName;
			RecommendedOutputFileNum = outputFileNum;
			Warnings.Add(warning);
		}

		public void SetErrorResult(string message, string outputFileName, int outputFileNum, string warning)
		{
			Message = message;
			RecommendedOutputFileName = outputFileName;
			RecommendedOutputFileNum = outputFileNum;
			Warnings.Add(warning);
		}

		public void AddWarning(string warning)
		{
			Warnings.Add(warning);
		}
	}
}
