// Stand-in for the host program's plug-in SDK (HydrobaseSDK): only the members Feedback_Sender uses.
using WareForms;

namespace HydrobaseSDK
{
	public abstract class GeneralPluginSDK
	{
		public abstract string Name { get; }
		public abstract string HydroPluginKind { get; }
		public abstract string GetHydroPluginVersion();
		public abstract void MakeAction(PluginContent plugcontent, WareForm tForm, object tobj, params string[] tparam);
		public abstract void Dispose();
	}

	public class SDKBase
	{
		public enum HydroPluginKind { Panel }
	}

	/// <summary>What the host hands a plug-in with MakeAction; the stand-in host hands nothing in it.</summary>
	public class PluginContent
	{
	}
}
