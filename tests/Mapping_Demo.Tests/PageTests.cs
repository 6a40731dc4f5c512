/*
 * Runs the whole program end to end: each test feeds a script of emulator commands through
 * standard input, runs Program.Main, and splits the captured output into screens at each "== "
 * marker. Shared command strings build scenarios, with Hunt opening the scavenger hunt page and
 * ticking two icons, and Measure setting a phone location, opening the distance page and dragging
 * once. Tests pick screens by position, so each index depends on how many screens the earlier
 * commands printed.
 */
using Xunit;

// Each test types commands into the emulator, as a user would, and reads the screens it prints.
public class PageTests
{
    /// <summary>
    /// Tests repeat this before each map tap, so every pixel tap is read against the same centre
    /// and zoom.
    /// </summary>
    const string View = "view scavangeMap 47.63 -122.24 11\n";
    const string Hunt = "tap scavengerHuntLink\n" + View + "tap scavangeMap 100 443\ntap scavangeMap 106 464\n";
    /// <summary>
    /// The expected walking route for the two icons Hunt ticks; the driving test swaps only the
    /// time.
    /// </summary>
    const string Walk = "route 47.610214 -122.336111 -> 47.600607 -122.33182; 1117 m, 00:13:24";
    const string Measure = "location 47.6205 -122.3493\ntap simpleDistanceLink\ntap distanceText\ndrag borderSpace 240 400 340 400\n";

    /// <summary>
    /// Splitting on "== " leaves any text before the first screen in element 0, so screen n is
    /// element n and [^1] is the last screen.
    /// </summary>
    static string[] Run(string commands)
    {
        var output = new StringWriter();
        // These redirections are process-wide, so the tests rely on not running alongside other
        // console tests.
        Console.SetIn(new StringReader(commands));
        Console.SetOut(output);
        Program.Main();
        return output.ToString().Split("== ");
    }

    [Fact]
    public void StartOpensEachPageAndBackReturns()
    {
        // Each screen's first line is its page name; Skip(1) drops the text before the first
        // marker, giving the start page and then one name per tap or back.
        var pages = Run("tap reverseGeoCodeLink\nback\ntap scavengerHuntLink\nback\ntap simpleDistanceLink\nback\n").Skip(1).Select(screen => screen.Split('\n')[0]);
        Assert.Equal(new[] { "MainPage", "ReverseGeoCode", "MainPage", "ScavengerHunt", "MainPage", "SimpleDistance", "MainPage" }, pages);
    }

    [Fact]
    public void ReverseGeocodeShowsTheAddressAtTheTap()
    {
        string screen = Run("tap reverseGeoCodeLink\nview reverseGeoCodeMap 47.6205 -122.3493 15\ntap reverseGeoCodeMap 240 400\n")[^1];
        Assert.Contains("DropPin at 47.6205 -122.3493 (240, 400)", screen);
        Assert.Contains("text revGeoCordText: 400 Broad St\nSeattle, WA 98109\nUnited States\n", screen);
        Assert.DoesNotContain("busy", screen);
    }

    [Theory]
    [InlineData("40.7484 -73.9857", "350 5th Ave\nNew York, NY 10118\nUnited States")]
    [InlineData("21.3069 -157.8583", "364 S King St\nHonolulu, HI 96813\nUnited States")]
    [InlineData("48.8584 2.2945", "5 Avenue Anatole France\nParis, Île-de-France 75007\nFrance")]
    [InlineData("24 2", "Algeria")]
    [InlineData("0 -30", "no address found at that location")]
    public void ReverseGeocodeFillsTheStateCodeAndDropsBlankLines(string place, string text)
    {
        string screen = Run("tap reverseGeoCodeLink\nview reverseGeoCodeMap " + place + " 15\ntap reverseGeoCodeMap 240 400\n")[^1];
        Assert.Contains("text revGeoCordText: " + text + "\n", screen);
    }

    [Fact]
    public void ScavengerHuntWalksTheTickedIconsInOrderAndFitsTheView()
    {
        string screen = Run(Hunt)[^1];
        Assert.Contains("centre 47.605411 -122.333965, zoom 16.27", screen);
        Assert.Contains(Walk, screen);
    }

    [Fact]
    public void UntickingReroutesAndOnePointRoutesNothing()
    {
        // Ticks icons 1, 4 and 9, then unticks 4 and 9.
        string[] screens = Run(Hunt + View + "tap scavangeMap 91 442\n" + View + "tap scavangeMap 106 464\n" + View + "tap scavangeMap 91 442\n");
        // Screen 4 follows the first icon tap, when one ticked icon gives no route; screens 9 and
        // 11 follow the later taps.
        Assert.DoesNotContain("route", screens[4]);
        Assert.Contains("route 47.610214 -122.336111 -> 47.610503 -122.342463;", screens[9]);
        Assert.Contains("route 47.610214 -122.336111 -> 47.610503 -122.342463;", screens[11]);
    }

    [Fact]
    public void CarAndWalkButtonsRerouteInTheirMode()
    {
        string[] screens = Run(Hunt + "tap carButton\ntap walkButton\n");
        // Screens 6 and 7 follow carButton and walkButton: the same distance, but driving takes
        // less time.
        Assert.Contains(Walk.Replace("00:13:24", "00:01:20"), screens[6]);
        Assert.Contains(Walk, screens[7]);
    }

    [Theory]
    [InlineData("ok", "-> 47.641798 -122.130203; 16920 m, 00:20:18", "carButton: checked")]
    [InlineData("cancel", Walk, "walkButton: checked")]
    public void AnUnwalkableRouteAsksToDrive(string answer, string route, string mode)
    {
        string[] screens = Run(Hunt + View + "tap scavangeMap 400 375\n" + answer + "\n");
        // The message box is the second-last screen, and the answer typed to it produces the last.
        Assert.Contains("message box Unwalkable Route: ", screens[^2]);
        Assert.Contains(route, screens[^1]);
        Assert.Contains(mode, screens[^1]);
    }

    [Fact]
    public void SimpleDistanceCentresOnThePhoneAndMeasuresADragInMiles()
    {
        string[] screens = Run(Measure);
        // Screen 3 is the distance page opened after the location command; 4 follows the text tap
        // and 5 the drag.
        Assert.Contains("centre 47.6205 -122.3493, zoom 12", screens[3]);
        Assert.Contains("text distanceText: tap and drag the map", screens[4]);
        // A 100-pixel drag east at zoom 12 moves longitude by 0.034332 degrees, about 2.58 km at
        // this latitude, or 1.6 miles.
        Assert.Contains("line #FFA61C1C: 47.6205 -122.3493 -> 47.6205 -122.314968", screens[5]);
        // Split gives one more piece than there are matches, so Length - 1 counts the markers.
        Assert.Equal(2, screens[5].Split("LargeTouchPoint").Length - 1);
        Assert.Contains("text distanceText: 1.6 miles", screens[5]);
    }

    [Fact]
    public void AShortDragReadsInFeetAndReplacesTheLastMeasure()
    {
        // A 10-pixel drag moves 0.003433 degrees, about 258 m, shown as 845 feet, and still leaves
        // only two markers.
        string screen = Run(Measure + "drag borderSpace 240 400 250 400\n")[^1];
        Assert.Equal(2, screen.Split("LargeTouchPoint").Length - 1);
        Assert.Contains("line #FFA61C1C: 47.6205 -122.3493 -> 47.6205 -122.345867\n", screen);
        Assert.Contains("text distanceText: 845 feet", screen);
    }

    [Fact]
    public void TappingTheTextAgainLeavesMeasuring()
    {
        string screen = Run("tap simpleDistanceLink\ntap distanceText\ntap distanceText\ndrag borderSpace 240 400 340 400\n")[^1];
        Assert.Contains("text distanceText: tap here to calculate distance", screen);
        // Once measuring is off, the drag is reported as an unknown command.
        Assert.EndsWith("unknown command or name: drag borderSpace 240 400 340 400\n", screen);
    }

    [Fact]
    public void WithoutAPositionTheMapStaysAsItIs()
    {
        // No location command is given, and the map is expected to keep its starting centre and
        // zoom.
        Assert.Contains("centre 0 0, zoom 1", Run("tap simpleDistanceLink\n")[^1]);
    }
}
