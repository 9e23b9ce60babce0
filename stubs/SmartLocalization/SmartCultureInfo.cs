// Stand-in for SmartLocalization's SmartCultureInfo: one language, named by its culture code (e.g. "en-US").
namespace SmartLocalization
{
	public class SmartCultureInfo
	{
		public string languageCode;

		public SmartCultureInfo (string _languageCode)
		{
			languageCode = _languageCode;
		}

		public override string ToString ()
		{
			return languageCode;
		}
	}
}
