/*
 * Each test builds a fresh world at the lot, creates CarDealerShip3 as the script host would, then
 * stages the player's position, vehicle, money, wanted level and damage through GameHost. It fires
 * ticks, some with keys held, and checks the results on the shared lists, the vehicles' engine,
 * health and Released flags and the screen text. Helpers bundle the steps that recur: loading,
 * finding and entering a stock car, and checking that a car has left the stock.
 */
using System.Linq;
using System.Windows.Forms;
using GTA;
using Xunit;

// The stand-in's world is static state, so no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each thing the script does: CarDealerShip3 is created and ticked as the script
/// host does, and the player's actions come through the stand-in's GameHost.
/// </summary>
public class CarDealerShip3Tests
{
    /// <summary>
    /// The test compares this against the screen text character for character, so it must match
    /// what the script writes exactly as it stands.
    /// </summary>
    private const string NotEnoughMoney = "Not enough money, Don't waste out time bum";
    /// <summary>
    /// Same point as example/Program.cs uses; the load test expects the blip at exactly this
    /// position.
    /// </summary>
    private static readonly Vector3 Lot = new Vector3(-620f, 1060f, 9.25f);
    private CarDealerShip3 script;

    /// <summary>
    /// The point that far north of the lot.
    /// </summary>
    private static Vector3 North(float distance)
    {
        // Only Y changes, so the result's DistanceTo(Lot) equals the argument: North(300) is
        // exactly 300 from the lot.
        return new Vector3(Lot.X, Lot.Y + distance, Lot.Z);
    }

    private void Load()
    {
        GameHost.NewWorld(Lot);
        script = new CarDealerShip3();
    }

    private static Vehicle Stock(string model)
    {
        // Model's == ignores case, so "Esperanto" finds a car created under any spelling; First
        // throws when no vehicle of that model exists.
        return GameHost.Vehicles.First(vehicle => vehicle.Model == model);
    }

    private Vehicle SitInStock(string model)
    {
        Vehicle car = Stock(model);
        GameHost.PutPlayerInto(car);
        return car;
    }

    /// <summary>
    /// A car that has left the stock: on the next tick, not wanted, it shows no prompt and its
    /// engine is not held off.
    /// </summary>
    private void AssertOutOfStock(Vehicle car)
    {
        // A wanted player is handed a stock car regardless (see
        // AWantedPlayerIsHandedTheCarUnpaid), so wanted is reset to make a running engine prove
        // the car left the stock.
        GameHost.Player.WantedLevel = 0;
        GameHost.FireTick(script);
        Assert.True(car.EngineRunning);
        Assert.Equal("", GameHost.ScreenText);
    }

    [Fact]
    public void LoadClearsTheLotAndSpawnsTheStock()
    {
        GameHost.NewWorld(Lot);
        // The player's own car is on the lot, inside the cleared area; ClearArea spares the
        // player's vehicle, so it must survive and not be released.
        Vehicle own = World.CreateVehicle("bobcat", Lot);
        GameHost.PutPlayerInto(own);
        Vehicle traffic = World.CreateVehicle("taxi", North(30));
        Ped passerby = GameHost.AddPed(North(30));
        // Within the radius but required for mission, so it is kept; the ped 400 north is kept for
        // being outside the cleared area.
        Ped missionPed = GameHost.AddPed(North(30));
        missionPed.isRequiredForMission = true;
        Ped farPed = GameHost.AddPed(North(400));

        script = new CarDealerShip3();

        Blip blip = Assert.Single(GameHost.Blips);
        Assert.Equal("Harbor Autos", blip.Name);
        Assert.Equal(BlipIcon.WorldShop_GunAndCarmod, blip.Icon);
        Assert.Equal(BlipDisplay.ArrowAndMap, blip.Display);
        Assert.Equal(Lot, blip.Position);
        Assert.DoesNotContain(traffic, GameHost.Vehicles);
        Assert.DoesNotContain(passerby, GameHost.Peds);
        Assert.Contains(missionPed, GameHost.Peds);
        Assert.Contains(farPed, GameHost.Peds);
        Assert.Contains(own, GameHost.Vehicles);
        Assert.False(own.Released);
        Vehicle[] stock = GameHost.Vehicles.Where(vehicle => vehicle != own).ToArray();
        // 74 stock vehicles over 21 models; names are lowercased because ToString keeps each
        // spelling while Model compares without case.
        Assert.Equal(74, stock.Length);
        Assert.Equal(21, stock.Select(vehicle => vehicle.Model.ToString().ToLowerInvariant()).Distinct().Count());
        // Vector3 has no Equals override, so the default struct Equals compares X, Y and Z
        // exactly.
        Vehicle blista = Assert.Single(stock, vehicle => vehicle.Position.Equals(new Vector3(-607.032f, 1108, 9.7075f)));
        Assert.True(blista.Model == "blista");
        Assert.Equal(90, blista.Heading);
        Assert.Equal(500, script.Interval);
    }

    [Fact]
    public void EveryStockModelShowsItsPriceAndKeepsTheEngineOff()
    {
        Load();
        // GroupBy uses Model's case-insensitive Equals and GetHashCode, so this visits one car per
        // model.
        foreach (Vehicle car in GameHost.Vehicles.GroupBy(vehicle => vehicle.Model).Select(models => models.First()).ToList())
        {
            GameHost.PutPlayerInto(car);
            // Engine on and screen cleared first, so the assertions prove that this tick turned
            // the engine off and wrote the prompt.
            car.EngineRunning = true;
            GameHost.ScreenText = "";
            GameHost.FireTick(script);
            Assert.False(car.EngineRunning);
            Assert.StartsWith("Press E to buy car, Press F to Leave, Press G to Steal, Cost: $", GameHost.ScreenText);
        }
        SitInStock("Esperanto");
        GameHost.FireTick(script);
        Assert.Equal("Press E to buy car, Press F to Leave, Press G to Steal, Cost: $18000", GameHost.ScreenText);
    }

    [Fact]
    public void BuyingWithETakesExactlyThePrice()
    {
        Load();
        Vehicle car = SitInStock("sultan");
        // One short of the 25000 price: the buy is refused and the money is untouched; at exactly
        // 25000 the balance ends at 0.
        GameHost.Player.Money = 24999;
        GameHost.FireTick(script, Keys.E);
        Assert.Equal(NotEnoughMoney, GameHost.ScreenText);
        Assert.Equal(24999, GameHost.Player.Money);
        Assert.False(car.EngineRunning);

        GameHost.Player.Money = 25000;
        GameHost.FireTick(script, Keys.E);
        Assert.Equal(0, GameHost.Player.Money);
        Assert.True(car.EngineRunning);
        Assert.True(car.Released);
        AssertOutOfStock(car);
    }

    [Fact]
    public void LeavingWithFGetsThePlayerOut()
    {
        Load();
        Vehicle car = SitInStock("sultan");
        // Control is taken away first, so the later assertion proves the script gave it back.
        GameHost.Player.CanControlCharacter = false;
        GameHost.FireTick(script, Keys.F);
        Assert.False(GameHost.Player.Character.isInVehicle());
        Assert.False(car.EngineRunning);
        Assert.True(GameHost.Player.CanControlCharacter);
        Assert.Equal("", GameHost.ScreenText);
    }

    [Fact]
    public void StealingWithGMakesThePlayerWanted()
    {
        Load();
        Vehicle car = SitInStock("pmp600");
        GameHost.FireTick(script, Keys.G);
        Assert.True(car.EngineRunning);
        Assert.Equal(2, GameHost.Player.WantedLevel);
        AssertOutOfStock(car);
    }

    [Fact]
    public void AWantedPlayerIsHandedTheCarUnpaid()
    {
        Load();
        Vehicle car = SitInStock("feltzer");
        GameHost.Player.WantedLevel = 3;
        GameHost.FireTick(script);
        Assert.True(car.EngineRunning);
        Assert.Equal(3, GameHost.Player.WantedLevel);
        AssertOutOfStock(car);
    }

    /// <summary>
    /// The wanted level after the player damages a Blista, from that place and that wanted level,
    /// on foot or in a car of the player's own.
    /// </summary>
    private int WantedAfterDamage(Vector3 playerPosition, bool driving, int wantedLevel)
    {
        // Reloading clears the previous call's world, so damage and wanted level from an earlier
        // call do not carry over.
        Load();
        if (driving)
        {
            // The bobcat is created at the target point and entered before MovePlayer, which moves
            // the player and the car together.
            GameHost.PutPlayerInto(World.CreateVehicle("bobcat", playerPosition));
        }
        GameHost.MovePlayer(playerPosition);
        GameHost.Player.WantedLevel = wantedLevel;
        GameHost.Damage(Stock("blista"), 100);
        GameHost.FireTick(script);
        return GameHost.Player.WantedLevel;
    }

    /// <summary>
    /// The wanted level on the next tick after the player has lost it, still near the damaged car.
    /// </summary>
    private int WantedAfterShakingItOff()
    {
        // Expecting 0 here means one damage raises the wanted level once, not on every later tick.
        GameHost.Player.WantedLevel = 0;
        GameHost.FireTick(script);
        return GameHost.Player.WantedLevel;
    }

    [Fact]
    public void DamagingStockWithin80MakesThePlayerWanted()
    {
        // The Blistas stand between y 1099 and 1108.
        Assert.Equal(1, WantedAfterDamage(Lot, false, 0));
        Assert.Equal(0, WantedAfterShakingItOff());
        Assert.Equal(1, WantedAfterDamage(Lot, true, 0));
        Assert.Equal(0, WantedAfterShakingItOff());
        // North(150) is at y 1210, at least 102 from the Blistas (y 1099 to 1108), beyond 80; from
        // the lot the nearest Blista is about 50 away.
        Assert.Equal(0, WantedAfterDamage(North(150), false, 0));
        // A higher wanted level already in place is not lowered to 1.
        Assert.Equal(3, WantedAfterDamage(Lot, false, 3));
    }

    [Fact]
    public void WreckedStockIsReleasedAndNotForSale()
    {
        Load();
        Vehicle car = Stock("sultan");
        // Damage equal to StartingHealth leaves Health at 0; the test expects that car to be
        // released and left out of the sale, and the damage not to make the player wanted.
        GameHost.Damage(car, GameHost.StartingHealth);
        GameHost.PutPlayerInto(car);
        car.EngineRunning = true;
        GameHost.FireTick(script);
        Assert.True(car.Released);
        Assert.True(car.EngineRunning);
        Assert.Equal("", GameHost.ScreenText);
        Assert.Equal(0, GameHost.Player.WantedLevel);
    }

    [Fact]
    public void TheStockGoesAt300AwayAndComesBackWithin200()
    {
        Load();
        // Added after loading, so the load's clearing missed it; at 300 away it must be released,
        // not deleted.
        Ped passerby = GameHost.AddPed(North(20));
        GameHost.MovePlayer(North(299));
        GameHost.FireTick(script);
        Assert.Equal(74, World.GetVehicles(Lot, 150f).Length);

        GameHost.MovePlayer(North(300));
        GameHost.FireTick(script);
        Assert.Empty(World.GetVehicles(Lot, 150f));
        Assert.Contains(passerby, GameHost.Peds);
        Assert.True(passerby.Released);
        Assert.False(GameHost.Player.Character.Released);

        // The thresholds differ: the stock goes at 300 or more, and returns only under 200, so at
        // 200 it stays gone.
        GameHost.MovePlayer(North(200));
        GameHost.FireTick(script);
        Assert.Empty(World.GetVehicles(Lot, 150f));

        GameHost.MovePlayer(North(199));
        GameHost.FireTick(script);
        Assert.Equal(74, World.GetVehicles(Lot, 150f).Length);
    }
}
