// Stand-in for the SelteMex/Tenlogix ad SDK. There is no ad server here: the network handler
// answers NetworkCallFailure, and the SDK then has no ad data.
using UnityEngine;

namespace SelteMex {

	public abstract class GSSNetworkHandlerDelegate : MonoBehaviour {
		public abstract void NetworkCallFailure (string errorMsg);
		public abstract void NetworkCallSuccess (string data);
	}

	public class NetworkHandler {
		GSSNetworkHandlerDelegate handlerDelegate;

		public NetworkHandler (GSSNetworkHandlerDelegate handlerDelegate) { this.handlerDelegate = handlerDelegate; }

		internal void RequestAdData () { handlerDelegate.NetworkCallFailure("no ad server"); }
	}
}

public static class TenlogixAds {
	public const int ScreenOrientation_Landscape = 0;
	public static bool tenlogixAdsSdk_initialized;
	static string adData;

	/// <summary>Asks the handler for the SDK's ad data.</summary>
	public static void setConfig (bool testMode, string package, string appName, string version, SelteMex.NetworkHandler handler, int orientation) {
		Debug.Log("TenlogixAds setConfig " + package);
		handler.RequestAdData();
	}

	public static void init (string data) {
		adData = data;
		tenlogixAdsSdk_initialized = true;
		Debug.Log("TenlogixAds initialized, " + (data == null ? "no ad data" : "ad data"));
	}

	/// <summary>The promoted app's package, empty without ad data.</summary>
	public static string getaddsurlpackage () { return adData == null ? "" : adData; }
}

/// <summary>The mini ad icon's address; empty without ad data.</summary>
public class MiniADdIcon_script : MonoBehaviour {
	public static string miniicon_url = "";
}
