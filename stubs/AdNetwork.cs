// Stand-in for the ad network: nothing is fetched or shown; it prints a line when the cross-promotion
// would be shown.
public static class AdNetwork {
    public static void ShowCrossPromo() {
        System.Console.WriteLine("Cross-promotion shown");
    }
}
