// Stand-in for the ad service: shows no ad, prints one line.
public class InterstitialControl {
	public static void ShowDoubleAd (int n) {
		System.Console.WriteLine("ad " + n);
	}
}
