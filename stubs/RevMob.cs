// A plain stand-in of the RevMob ad SDK, an ad service that is not rebuilt: there is no network
// here, so it says that a fullscreen advert was asked for and shows none.
using System;
using System.Collections.Generic;

public class RevMob {

	public static RevMob Start (Dictionary<string, string> appIds, string gameObjectName) {
		return new RevMob();
	}

	public void ShowFullscreen () {
		Console.WriteLine("RevMob: fullscreen advert asked for, none shown (no network here)");
	}
}
