// Stand-in for the Google Mobile Ads service (namespace GoogleMobileAds.Api), not the service: it loads no
// ad, and Show() writes one line saying that an interstitial was shown.
using System;

namespace GoogleMobileAds.Api {

	public class AdRequest {

		public class Builder {
			public AdRequest Build () { return new AdRequest (); }
		}
	}

	public class InterstitialAd {
		string adUnitId;

		public InterstitialAd (string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd (AdRequest request) { }

		public void Show () { Console.WriteLine ("interstitial shown: " + adUnitId); }
	}
}
