/*
 * Sets up a roadside car lot at a fixed world position, then sells and guards its stock. The
 * constructor clears the area, adds the lot's map blip, clears nearby peds and vehicles, fills the
 * lot through spawnalldacars and hooks two tick handlers. Spawn_Tick deletes the stock when the
 * player is 300 or more units from the blip. It refills the lot once the player is back within
 * 200, and stockPresent makes each of these happen once per trip. Isincar_Tick reads vehlist, the
 * shared list of stock cars, to keep a seated player's engine off and offer buy, leave or steal by
 * key. It also raises the wanted level when stock is damaged nearby. RemoveCarFromList takes a car
 * out of vehlist so these checks stop applying to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GTA;
using GTA.Native;
using System.Windows.Forms;

/// <summary>
/// Derives from Script, so the script host runs the constructor on load and then calls the handlers
/// added to Tick; base.Wait pauses this script's own code.
/// </summary>
public class CarDealerShip3 : Script
{
    /// <summary>
    /// Cached player character, used by Heading and Spawn; the tick handlers read Player.Character
    /// afresh each time instead.
    /// </summary>
    private Ped playerPed;
    /// <summary>
    /// Stock cars created by spawnalldacars, in spawn order. An entry leaves the list on purchase,
    /// on steal, or when the player sits in it while wanted. Cars deleted by Spawn_Tick keep their
    /// entries, which the Exists checks then skip, and each refill appends a new set of 74.
    /// </summary>
    private List<Vehicle> vehlist = new List<Vehicle>();
    /// <summary>
    /// Set true whenever damage to stock raises the wanted level, and set false at the end of
    /// Isincar_Tick once the wanted level is back to 0; no other code here reads it.
    /// </summary>
    private bool wantedForDamage = true;
    /// <summary>
    /// Blips marking the lot. The constructor adds the single one, and both Spawn_Tick and
    /// spawnalldacars use each blip's position as the lot centre for their distance and clearing
    /// checks.
    /// </summary>
    private List<Blip> bliplist = new List<Blip>();
    /// <summary>
    /// True while stock stands on the lot. Spawn_Tick deletes at 300 or more and refills below 200,
    /// so nothing changes between 200 and 300 units. For example, a player driving away triggers
    /// the delete at 300, and the refill comes only after closing to 199.
    /// </summary>
    bool stockPresent = true;

    /// <summary>
    /// Runs once when the script loads, before any tick, so the blip exists and the lot is stocked
    /// before Spawn_Tick first measures distances.
    /// </summary>
    public CarDealerShip3()
    {
        playerPed = Player.Character;

        // Native call that clears the world within a radius of 250 around the lot centre, the same
        // point the blip and the spawn checks use.
        Function.Call("CLEAR_AREA", -620f, 1060f, 9.25f, 250f, true);

        //Adding the blip of the car lot
        Blip b = Blip.AddBlip(new Vector3(-620f, 1060f, 9.25f));
        b.Icon = GTA.BlipIcon.WorldShop_GunAndCarmod;
        b.Name = "Harbor Autos";
        b.Display = BlipDisplay.ArrowAndMap;

        // Stored so the tick handlers and spawnalldacars can find the lot centre from the blip.
        bliplist.Add(b);

        //Clears ped near the carlot
        Ped[] CarLotPeds = World.GetPeds(new Vector3(-620f, 1060f, 9.25f), 100f);

        // Deletes every ped within 100 units except the player and peds flagged as required for a
        // mission, so the lot starts without pedestrians.
        foreach (Ped CarLotPed in CarLotPeds)
        {
            if (!(CarLotPed == base.Player.Character) && !CarLotPed.isRequiredForMission)
            {
                CarLotPed.NoLongerNeeded();
                CarLotPed.Delete();
            }
        }


          //Clears vehicles near the carlot
            Vehicle[] CarLotVehicles = World.GetVehicles(new Vector3(-620f, 1060f, 9.25f), 150f);

            // Vehicles within 150 units are only released to the game here, not deleted, and the
            // player's current vehicle is left alone; spawnalldacars repeats the same release
            // pass.
            foreach (Vehicle CarLotVehicle in CarLotVehicles)
            {
                if (CarLotVehicle != base.Player.Character.CurrentVehicle)
                {
                    CarLotVehicle.NoLongerNeeded();
                }
            }

            // Read again here, just before spawning, so playerPed refers to the player character as
            // it is now.
            playerPed = Player.Character;

            //this spawns in the cars
            spawnalldacars();

            //Tick events
            Interval = 500;

            // Handlers on one event run in the order they were added, so each tick deals with a
            // seated buyer before the lot is deleted or refilled; the Interval of 500 set just
            // above spaces the ticks.
            Tick += Isincar_Tick;
            Tick += Spawn_Tick;
    }

    //Used for testing
    private void Test()
    {
        // Moves the player straight to the lot centre, the same coordinates the constructor clears
        // around.
        base.Player.Character.Position = new Vector3(-620f, 1060f, 9.25f);
    }

    //Gives the current heading
    private void Heading()
    {
        // Concatenating with an empty string turns the float heading into text for DisplayText;
        // the second argument is how long the text stays.
        GTA.Game.DisplayText(playerPed.Heading + "", 5000);

        //checks if the player is in a vehicle, it also can get the Value
        if (playerPed.isInVehicle())
        {
            int mult = 1;  
            Function.Call("Get_Car_Model_Value", playerPed.CurrentVehicle, mult);

            GTA.Game.DisplayText(mult + "", 10000);
        }
    }

    //Spawns a Bobcat in front of the player
    private void Spawn()
    {
           // Creates a BOBCAT at an offset of 5 along the ped's own Y axis, so the spot follows
           // the way the ped faces.
           World.CreateVehicle("BOBCAT", playerPed.GetOffsetPosition(new Vector3(0f, 5f, 0f)));
    }

    //Spawn_Tick
    //Spawns and unspawns the vehicles near the carlot

    private void Spawn_Tick(object sender, EventArgs e)
    {
        {
            Player.Character.isInVehicle();
            
            // Walks the blips from the end; with the single blip added by the constructor this is
            // one pass per tick.
            for (int i = bliplist.Count - 1; i > -1; i--)
            {
                if (Exists(bliplist[i]))
                {

                    // Far-away branch, taken once per trip because stockPresent is cleared below.
                    // For example, with the player 320 units from the blip and stock present,
                    // nearby peds are released and vehicles within 150 of the blip are deleted.
                    if ((Player.Character.Position.DistanceTo(bliplist[i].Position) >= 300) && stockPresent)
                    {
                        //Clears ped near the carlot
                        Ped[] CarLotPeds = World.GetPeds(bliplist[i].Position, 150f);

                        // Peds are only released here, unlike the constructor, which also deletes
                        // them.
                        foreach (Ped CarLotPed in CarLotPeds)
                        {
                            if (!(CarLotPed == base.Player.Character) && !CarLotPed.isRequiredForMission)
                            {
                                CarLotPed.NoLongerNeeded();
                            }
                        }


                        //Clears vehicles near the carlot
                            Vehicle[] CarLotVehicles = World.GetVehicles(bliplist[i].Position, 150f);

                            // Deletes every vehicle in range except the player's current one, not
                            // just those in vehlist, so any other car parked there goes too.
                            foreach (Vehicle CarLotVehicle in CarLotVehicles)
                            {
                                if (CarLotVehicle != base.Player.Character.CurrentVehicle)
                                {
                                    CarLotVehicle.NoLongerNeeded();
                                    CarLotVehicle.Delete();
                                }
                            }



                            // Marks the lot empty so the delete runs once and the refill branch
                            // below becomes reachable.
                            stockPresent = false;
                        
                    }


                    // Near branch. Because 200 sits below the 300 threshold, a player hovering
                    // near one distance does not cause delete and refill on alternate ticks.
                    if ((Player.Character.Position.DistanceTo(bliplist[i].Position) < 200) && !stockPresent)
                    {

                        // Refills the lot; spawnalldacars waits once per car, so this tick spans
                        // many waits before stockPresent is set.
                        spawnalldacars();

                        // Set only after every car exists, since spawnalldacars does not return
                        // until each spot is filled.
                        stockPresent = true;
                    }
                }
            }
        }

    }

   // This enables the player to control the car on his own if he get sin it

		private void Isincar_Tick(System.Object sender, System.EventArgs e)
		{
			// Wanted level at the start of the tick, written back when a wanted player sits in a
			// stock car.
			int CurrentWantedLVL = base.Player.WantedLevel;
			// Read once. It is used only inside the branch where the player sits in vehlist[i],
			// where it is that same car.
			GTA.Vehicle TheirCurrentCar = base.Player.Character.CurrentVehicle;
			GTA.Ped CurrentPed = base.Player.Character;
			// Loops backwards so that removing entry i during a purchase or steal does not shift
			// the entries still to be visited.
			for (int i = vehlist.Count - 1; i > - 1; i--) {
				if (Exists(vehlist[i])) {
					// Stock at or below 0 health is released to the game instead of being offered
					// for sale, but its entry stays in the list.
					if (vehlist[i].Health > 0) {
						if (CurrentPed.isInVehicle(vehlist[i])) {
							// Sale mode applies only while the player is not wanted; a wanted
							// player sitting in stock goes to the else branch further down.
							if (base.Player.WantedLevel < 1) {
								// Switched off on every tick while the player sits without paying,
								// so the car cannot be driven off before buying or stealing.
								vehlist[i].EngineRunning = false;
								// Each branch compares the car's model to one name, shows its
								// price and on E charges it; every model name spawnalldacars
								// creates has a branch. For example, in a sultan with 30000 money,
								// pressing E leaves 5000 and hands over the car.
								if (TheirCurrentCar.Model == "sultan") {
									GTA.Game.DisplayText("Press E to buy car, Press F to Leave, Press G to Steal, Cost: $25000");
									if (isKeyPressed(System.Windows.Forms.Keys.E)) {
										if (base.Player.Money >= 25000) {
											GTA.Game.DisplayText("");
											base.Player.CanControlCharacter = true;
											base.Player.Money -= 25000;
											// After payment the engine is turned on, the car is
											// released to the game and dropped from vehlist, so
											// later ticks no longer stop its engine or count its
											// damage.
											vehlist[i].EngineRunning = true;
											vehlist[i].NoLongerNeeded();
											base.Player.Character.CurrentVehicle.NoLongerNeeded();
											RemoveCarFromList(ref vehlist, i);

										} else {
											// With too little money nothing changes, and the
											// prompt shows again on the next tick.
											GTA.Game.DisplayText("Not enough money, Don't waste out time bum");

										}
									}
								} else if (TheirCurrentCar.Model == "sultanrs") {
									GTA.Game.DisplayText("Press E to buy car, Press F to Leave, Press G to Steal, Cost: $35000");
									if (isKeyPressed(System.Windows.Forms.Keys.E)) {
										if (base.Player.Money >= 35000) {
											GTA.Game.DisplayText("");
											base.Player.CanControlCharacter = true;
											base.Player.Money -= 35000;
											vehlist[i].EngineRunning = true;
											vehlist[i].NoLongerNeeded();
											base.Player.Character.CurrentVehicle.NoLongerNeeded();
											RemoveCarFromList(ref vehlist, i);

										} else {
											GTA.Game.DisplayText("Not enough money, Don't waste out time bum");

										}
									}

								} else if (TheirCurrentCar.Model == "pmp600") {
									GTA.Game.DisplayText("Press E to buy car, Press F to Leave, Press G to Steal, Cost: $32000");
									if (isKeyPressed(System.Windows.Forms.Keys.E)) {
										if (base.Player.Money >= 32000) {
											GTA.Game.DisplayText("");
											base.Player.CanControlCharacter = true;
											base.Player.Money -= 32000;
											vehlist[i].EngineRunning = true;
											vehlist[i].NoLongerNeeded();
											base.Player.Character.CurrentVehicle.NoLongerNeeded();
											RemoveCarFromList(ref vehlist, i);

										} else {
											GTA.Game.DisplayText("Not enough money, Don't waste out time bum");

										}
									}
								} else if (TheirCurrentCar.Model == "feltzer") {
									GTA.Game.DisplayText("Press E to buy car, Press F to Leave, Press G to Steal, Cost: $30000");
									if (isKeyPressed(System.Windows.Forms.Keys.E)) {
										if (base.Player.Money >= 30000) {
											GTA.Game.DisplayText("");
											base.Player.CanControlCharacter = true;
											base.Player.Money -= 30000;
											vehlist[i].EngineRunning = true;
											vehlist[i].NoLongerNeeded();
											base.Player.Character.CurrentVehicle.NoLongerNeeded();
											RemoveCarFromList(ref vehlist, i);
										} else {
											GTA.Game.DisplayText("Not enough money, Don't waste out time bum");

										}
									}
								} else if (TheirCurrentCar.Model == "esperanto") {
									GTA.Game.DisplayText("Press E to buy car, Press F to Leave, Press G to Steal, Cost: $18000");
									if (isKeyPressed(System.Windows.Forms.Keys.E)) {
										if (base.Player.Money >= 18000) {
											GTA.Game.DisplayText("");
											base.Player.CanControlCharacter = true;
											base.Player.Money -= 18000;
											vehlist[i].EngineRunning = true;
											vehlist[i].NoLongerNeeded();
											base.Player.Character.CurrentVehicle.NoLongerNeeded();
											RemoveCarFromList(ref vehlist, i);

										} else {
											GTA.Game.DisplayText("Not enough money, Don't waste out time bum");

										}
									}
								} else if (TheirCurrentCar.Model == "cavalcade") {
									// The highest price in the chain; a player holding 69999 gets
									// the not-enough-money message.
									GTA.Game.DisplayText("Press E to buy car, Press F to Leave, Press G to Steal, Cost: $70000");
									if (isKeyPressed(System.Windows.Forms.Keys.E)) {
										if (base.Player.Money >= 70000) {
											GTA.Game.DisplayText("");
											base.Player.CanControlCharacter = true;
											base.Player.Money -= 70000;
											vehlist[i].EngineRunning = true;
											vehlist[i].NoLongerNeeded();
											base.Player.Character.CurrentVehicle.NoLongerNeeded();
											RemoveCarFromList(ref vehlist, i);
										} else {
											GTA.Game.DisplayText("Not enough money, Don't waste out time bum");

										}
									}
								} else if (TheirCurrentCar.Model == "sentinel") {
									GTA.Game.DisplayText("Press E to buy car, Press F to Leave, Press G to Steal, Cost: $25000");
									if (isKeyPressed(System.Windows.Forms.Keys.E)) {
										if (base.Player.Money >= 25000) {
											GTA.Game.DisplayText("");
											base.Player.CanControlCharacter = true;
											base.Player.Money -= 25000;
											vehlist[i].EngineRunning = true;
											vehlist[i].NoLongerNeeded();
											base.Player.Character.CurrentVehicle.NoLongerNeeded();
											RemoveCarFromList(ref vehlist, i);
										} else {
											GTA.Game.DisplayText("Not enough money, Don't waste out time bum");

										}
									}
								} else if (TheirCurrentCar.Model == "schafter") {
									GTA.Game.DisplayText("Press E to buy car, Press F to Leave, Press G to Steal, Cost: $25000");
									if (isKeyPressed(System.Windows.Forms.Keys.E)) {
										if (base.Player.Money >= 25000) {
											GTA.Game.DisplayText("");
											base.Player.CanControlCharacter = true;
											base.Player.Money -= 25000;
											vehlist[i].EngineRunning = true;
											vehlist[i].NoLongerNeeded();
											base.Player.Character.CurrentVehicle.NoLongerNeeded();
											RemoveCarFromList(ref vehlist, i);
										} else {
											GTA.Game.DisplayText("Not enough money, Don't waste out time bum");

										}
									}
								} else if (TheirCurrentCar.Model == "ruiner") {
									GTA.Game.DisplayText("Press E to buy car, Press F to Leave, Press G to Steal, Cost: $19000");
									if (isKeyPressed(System.Windows.Forms.Keys.E)) {
										if (base.Player.Money >= 19000) {
											GTA.Game.DisplayText("");
											base.Player.CanControlCharacter = true;
											base.Player.Money -= 19000;
											vehlist[i].EngineRunning = true;
											vehlist[i].NoLongerNeeded();
											base.Player.Character.CurrentVehicle.NoLongerNeeded();
											RemoveCarFromList(ref vehlist, i);

										} else {
											GTA.Game.DisplayText("Not enough money, Don't waste out time bum");

										}
									}
								} else if (TheirCurrentCar.Model == "rebla") {
									GTA.Game.DisplayText("Press E to buy car, Press F to Leave, Press G to Steal, Cost: $35000");
									if (isKeyPressed(System.Windows.Forms.Keys.E)) {
										if (base.Player.Money >= 35000) {
											GTA.Game.DisplayText("");
											base.Player.CanControlCharacter = true;
											base.Player.Money -= 35000;
											vehlist[i].EngineRunning = true;
											vehlist[i].NoLongerNeeded();
											base.Player.Character.CurrentVehicle.NoLongerNeeded();
											RemoveCarFromList(ref vehlist, i);

										} else {
											GTA.Game.DisplayText("Not enough money, Don't waste out time bum");

										}
									}
								} else if (TheirCurrentCar.Model == "pres") {
									GTA.Game.DisplayText("Press E to buy car, Press F to Leave, Press G to Steal, Cost: $25000");
									if (isKeyPressed(System.Windows.Forms.Keys.E)) {
										if (base.Player.Money >= 25000) {
											GTA.Game.DisplayText("");
											base.Player.CanControlCharacter = true;
											base.Player.Money -= 25000;
											vehlist[i].EngineRunning = true;
											vehlist[i].NoLongerNeeded();
											base.Player.Character.CurrentVehicle.NoLongerNeeded();
											RemoveCarFromList(ref vehlist, i);

										} else {
											GTA.Game.DisplayText("Not enough money, Don't waste out time bum");

										}
									}
								} else if (TheirCurrentCar.Model == "moonbeam") {
									GTA.Game.DisplayText("Press E to buy car, Press F to Leave, Press G to Steal, Cost: $22000");
									if (isKeyPressed(System.Windows.Forms.Keys.E)) {
										if (base.Player.Money >= 22000) {
											GTA.Game.DisplayText("");
											base.Player.CanControlCharacter = true;
											base.Player.Money -= 22000;
											vehlist[i].EngineRunning = true;
											vehlist[i].NoLongerNeeded();
											base.Player.Character.CurrentVehicle.NoLongerNeeded();
											RemoveCarFromList(ref vehlist, i);
										} else {
											GTA.Game.DisplayText("Not enough money, Don't waste out time bum");

										}
									}
								} else if (TheirCurrentCar.Model == "blista") {
									GTA.Game.DisplayText("Press E to buy car, Press F to Leave, Press G to Steal, Cost: $15000");
									if (isKeyPressed(System.Windows.Forms.Keys.E)) {
										if (base.Player.Money >= 15000) {
											GTA.Game.DisplayText("");
											base.Player.CanControlCharacter = true;
											base.Player.Money -= 15000;
											vehlist[i].EngineRunning = true;
											vehlist[i].NoLongerNeeded();
											base.Player.Character.CurrentVehicle.NoLongerNeeded();
											RemoveCarFromList(ref vehlist, i);
										} else {
											GTA.Game.DisplayText("Not enough money, Don't waste out time bum");

										}
									}
								} else if (TheirCurrentCar.Model == "minivan") {
									GTA.Game.DisplayText("Press E to buy car, Press F to Leave, Press G to Steal, Cost: $20000");
									if (isKeyPressed(System.Windows.Forms.Keys.E)) {
										if (base.Player.Money >= 20000) {
											GTA.Game.DisplayText("");
											base.Player.CanControlCharacter = true;
											base.Player.Money -= 20000;
											vehlist[i].EngineRunning = true;
											vehlist[i].NoLongerNeeded();
											base.Player.Character.CurrentVehicle.NoLongerNeeded();
											RemoveCarFromList(ref vehlist, i);

										} else {
											GTA.Game.DisplayText("Not enough money, Don't waste out time bum");

										}
									}
								} else if (TheirCurrentCar.Model == "faggio") {
									// The lowest price in the chain; the steps after payment match
									// every other branch.
									GTA.Game.DisplayText("Press E to buy car, Press F to Leave, Press G to Steal, Cost: $7000");
									if (isKeyPressed(System.Windows.Forms.Keys.E)) {
										if (base.Player.Money >= 7000) {
											GTA.Game.DisplayText("");
											base.Player.CanControlCharacter = true;
											base.Player.Money -= 7000;
											vehlist[i].EngineRunning = true;
											vehlist[i].NoLongerNeeded();
											base.Player.Character.CurrentVehicle.NoLongerNeeded();
											RemoveCarFromList(ref vehlist, i);

										} else {
											GTA.Game.DisplayText("Not enough money, Don't waste out time bum");

										}
									}
								} else if (TheirCurrentCar.Model == "bobber") {
									GTA.Game.DisplayText("Press E to buy car, Press F to Leave, Press G to Steal, Cost: $20000");
									if (isKeyPressed(System.Windows.Forms.Keys.E)) {
										if (base.Player.Money >= 20000) {
											GTA.Game.DisplayText("");
											base.Player.CanControlCharacter = true;
											base.Player.Money -= 20000;
											vehlist[i].EngineRunning = true;
											vehlist[i].NoLongerNeeded();
											base.Player.Character.CurrentVehicle.NoLongerNeeded();
											RemoveCarFromList(ref vehlist, i);

										} else {
											GTA.Game.DisplayText("Not enough money, Don't waste out time bum");

										}
									}
								} else if (TheirCurrentCar.Model == "nrg900") {
									GTA.Game.DisplayText("Press E to buy car, Press F to Leave, Press G to Steal, Cost: $25000");
									if (isKeyPressed(System.Windows.Forms.Keys.E)) {
										if (base.Player.Money >= 25000) {
											GTA.Game.DisplayText("");
											base.Player.CanControlCharacter = true;
											base.Player.Money -= 25000;
											vehlist[i].EngineRunning = true;
											vehlist[i].NoLongerNeeded();
											base.Player.Character.CurrentVehicle.NoLongerNeeded();
											RemoveCarFromList(ref vehlist, i);
										} else {
											GTA.Game.DisplayText("Not enough money, Don't waste out time bum");

										}
									}
								} else if (TheirCurrentCar.Model == "hellfury") {
									GTA.Game.DisplayText("Press E to buy car, Press F to Leave, Press G to Steal, Cost: $25000");
									if (isKeyPressed(System.Windows.Forms.Keys.E)) {
										if (base.Player.Money >= 25000) {
											GTA.Game.DisplayText("");
											base.Player.CanControlCharacter = true;
											base.Player.Money -= 25000;
											vehlist[i].EngineRunning = true;
											vehlist[i].NoLongerNeeded();
											base.Player.Character.CurrentVehicle.NoLongerNeeded();
											RemoveCarFromList(ref vehlist, i);
										} else {
											GTA.Game.DisplayText("Not enough money, Don't waste out time bum");

										}
									}
								} else if (TheirCurrentCar.Model == "pcj") {
									GTA.Game.DisplayText("Press E to buy car, Press F to Leave, Press G to Steal, Cost: $20000");
									if (isKeyPressed(System.Windows.Forms.Keys.E)) {
										if (base.Player.Money >= 20000) {
											GTA.Game.DisplayText("");
											base.Player.CanControlCharacter = true;
											base.Player.Money -= 20000;
											vehlist[i].EngineRunning = true;
											vehlist[i].NoLongerNeeded();
											base.Player.Character.CurrentVehicle.NoLongerNeeded();
											RemoveCarFromList(ref vehlist, i);

										} else {
											GTA.Game.DisplayText("Not enough money, Don't waste out time bum");

										}
									}
								} else if (TheirCurrentCar.Model == "sanchez") {
									GTA.Game.DisplayText("Press E to buy car, Press F to Leave, Press G to Steal, Cost: $12000");
									if (isKeyPressed(System.Windows.Forms.Keys.E)) {
										if (base.Player.Money >= 12000) {
											GTA.Game.DisplayText("");
											base.Player.CanControlCharacter = true;
											base.Player.Money -= 12000;
											vehlist[i].EngineRunning = true;
											vehlist[i].NoLongerNeeded();
											base.Player.Character.CurrentVehicle.NoLongerNeeded();
											RemoveCarFromList(ref vehlist, i);

										} else {
											GTA.Game.DisplayText("Not enough money, Don't waste out time bum");

										}
									}
								} else if (TheirCurrentCar.Model == "zombieb") {
									GTA.Game.DisplayText("Press E to buy car, Press F to Leave, Press G to Steal, Cost: $25000");
									if (isKeyPressed(System.Windows.Forms.Keys.E)) {
										if (base.Player.Money >= 25000) {
											GTA.Game.DisplayText("");
											base.Player.CanControlCharacter = true;
											base.Player.Money -= 25000;
											vehlist[i].EngineRunning = true;
											vehlist[i].NoLongerNeeded();
											base.Player.Character.CurrentVehicle.NoLongerNeeded();
											RemoveCarFromList(ref vehlist, i);

										} else {
											GTA.Game.DisplayText("Not enough money, Don't waste out time bum");

										}
									}
								}
								// F and G are checked after the model chain, so they work in any
								// stock car whatever its model.
								if (isKeyPressed(System.Windows.Forms.Keys.F)) {
									base.Player.CanControlCharacter = true;
									// The car stays in vehlist, so the prompt and the engine stop
									// return if the player gets in again.
									CurrentPed.Task.LeaveVehicle();
									GTA.Game.DisplayText("");
									TheirCurrentCar.EngineRunning = false;
									// Pauses this script for 3000, so the handler does not run
									// again and stop the engine or re-prompt while the ped is
									// climbing out.
									base.Wait(3000);
									base.Player.CanControlCharacter = true;
								}
								// Steal: the car is taken off the list at once, so later ticks
								// treat it as an ordinary vehicle.
								if (isKeyPressed(System.Windows.Forms.Keys.G)) {
									base.Player.CanControlCharacter = true;
									TheirCurrentCar.EngineRunning = true;
									// IndexOf finds the car being sat in; for a car not in the
									// list it returns -1, which RemoveCarFromList ignores.
									RemoveCarFromList(ref vehlist, vehlist.IndexOf(TheirCurrentCar));
									GTA.Game.DisplayText("");
									// The wanted level of 2 is applied only after the 3000 pause.
									base.Wait(3000);
									base.Player.WantedLevel = 2;

								}
							} else {
								// Wanted player in stock: the car is freed without payment and
								// removed from the list, and the wanted level is written back to
								// the value read at the start of the tick.
								vehlist[i].EngineRunning = true;
								RemoveCarFromList(ref vehlist, i);
								base.Player.WantedLevel = CurrentWantedLVL;
							}
						}
					} else {
						// The wrecked car is released but not removed, so this call repeats on
						// later ticks.
						vehlist[i].NoLongerNeeded();
					}
				}
			}
			// Read after the sale loop, so a car bought or stolen this tick is already out of
			// vehlist and its damage is no longer checked.
			GTA.Vehicle CurrentCar = base.Player.Character.CurrentVehicle;
			// Damage check, again backwards over vehlist. It runs only while the player has no
			// wanted level, so stock hit by a wanted player does not change the level here.
			for (int i = vehlist.Count - 1; i > - 1; i--) {
				if (Exists(vehlist[i]) && base.Player.WantedLevel == 0) {
					if (CurrentPed.isInVehicle()) {
						// While the player is in a vehicle, only damage caused by that current
						// vehicle counts.
						if (GTA.Native.Function.Call<bool>("Has_Car_Been_Damaged_By_Car", vehlist[i], CurrentCar)) {
							// Only stock within 80 units of the player raises the wanted level to
							// 1; damage to a car farther away is left as it is.
							if (base.Player.Character.Position.DistanceTo(vehlist[i].Position) < 80) {
								// Pauses 500 before the wanted level is set.
								base.Wait(500);
								base.Player.WantedLevel = 1;
								// Forgets who damaged the car, so the same damage is not punished again.
								GTA.Native.Function.Call("CLEAR_CAR_LAST_DAMAGE_ENTITY", vehlist[i]);
								wantedForDamage = true;
							}
						}
						//player was already in the car, the vehicle
						//(may or may not be) scratched by something else.
					} else {
						// On foot, damage caused by the player ped itself is checked instead.
						if (GTA.Native.Function.Call<bool>("Has_Car_Been_Damaged_By_Char", vehlist[i], CurrentPed)) {
							if (base.Player.Character.Position.DistanceTo(vehlist[i].Position) < 80) {
								base.Wait(500);
								base.Player.WantedLevel = 1;
								GTA.Native.Function.Call("CLEAR_CAR_LAST_DAMAGE_ENTITY", vehlist[i]);
								wantedForDamage = true;
							}
						}
					}
				}
			}
			// Resets the flag once the wanted level has dropped to 0; the next damage hit sets it
			// true again.
			if ((base.Player.WantedLevel == 0 && wantedForDamage)) {
				wantedForDamage = false;
			}
		}

    //this removes the car from the lists above if the players model is giving the command
    private void RemoveCarFromList(ref List<Vehicle> carlist, int index)
    {
        // Ignores a null list or an out-of-range index, which covers the -1 that IndexOf returns
        // for a car not in the list.
        if (carlist != null && index >= 0 && index < carlist.Count)
        {
            if (Exists(carlist[index]))
            {
                // Released only when the game still has the car; the entry is removed either way.
                carlist[index].NoLongerNeeded();
            }

            carlist.RemoveAt(index);
        }
    }

    private static Random r = new Random();
	
    //Spawn cars, because i will like variety around the car lot
		private void spawnalldacars()
		{
			// Before spawning, releases peds and vehicles within 150 of each blip so the game may
			// clear them; the player and the player's current vehicle are left alone.
			for (int i = bliplist.Count - 1; i > - 1; i--) {
				if (Exists(bliplist[i])) {
					//Clears ped near the carlot
					Ped[] CarLotPeds = World.GetPeds(bliplist[i].Position, 150);

					foreach (Ped CarLotPed in CarLotPeds) {
						if (!(CarLotPed == base.Player.Character) && !CarLotPed.isRequiredForMission) {
							CarLotPed.NoLongerNeeded();
						}
					}

					//Clears vehicles near the carlot
					Vehicle[] CarLotVehicles = World.GetVehicles(bliplist[i].Position, 150);

					foreach (Vehicle CarLotVehicle in CarLotVehicles) {
						if (CarLotVehicle != base.Player.Character.CurrentVehicle) {
							CarLotVehicle.NoLongerNeeded();
						}
					}
				}
			}
			// Each group below lists the spots for one model; cars stand about 3 units apart and
			// motorcycles 1.5.
			Vector3[] EsperantoSpots = new Vector3[] {
				new Vector3(-630.6584f, 1029.7181f, 9.6775f),
				new Vector3(-632.5536f, 1032.7181f, 9.6814f),
				new Vector3(-632.5536f, 1035.7181f, 9.6814f),
				new Vector3(-632.5536f, 1038.7181f, 9.6814f)
			};
			foreach (Vector3 Spot in EsperantoSpots) {
				Vehicle StockCar;
				// Waits once before each attempt and retries until the vehicle exists, so the
				// method returns only when every spot holds a car.
				do {
					base.Wait(1);
					// GetGroundPosition places the car at ground height at the spot, rather than
					// at the listed Z.
					StockCar = World.CreateVehicle("Esperanto", World.GetGroundPosition(Spot));
				} while (!Exists(StockCar));
				// Cars in the west row, X about -630, face 270; cars in the east row, X about -607
				// to -615, face 90.
				StockCar.Heading = 270;
				vehlist.Add(StockCar);
			}
			Vector3[] FeltzerSpots = new Vector3[] {
				new Vector3(-632.5536f, 1041.7181f, 9.6814f),
				new Vector3(-633f, 1044.7181f, 9.6814f),
				new Vector3(-633f, 1047.7181f, 9.6814f),
				new Vector3(-634f, 1050.7181f, 9.6814f)
			};
			foreach (Vector3 Spot in FeltzerSpots) {
				Vehicle StockCar;
				do {
					base.Wait(1);
					StockCar = World.CreateVehicle("feltzer", World.GetGroundPosition(Spot));
				} while (!Exists(StockCar));
				StockCar.Heading = 270;
				vehlist.Add(StockCar);
			}
			Vector3[] CavalcadeSpots = new Vector3[] {
				new Vector3(-634f, 1053.7181f, 9.6814f),
				new Vector3(-634f, 1056.7181f, 9.6814f),
				new Vector3(-634f, 1059.7181f, 9.6814f),
				new Vector3(-631, 1062.7181f, 9.6814f)
			};
			foreach (Vector3 Spot in CavalcadeSpots) {
				Vehicle StockCar;
				do {
					base.Wait(1);
					StockCar = World.CreateVehicle("Cavalcade", World.GetGroundPosition(Spot));
				} while (!Exists(StockCar));
				StockCar.Heading = 270;
				vehlist.Add(StockCar);
			}
			Vector3[] SultanSpots = new Vector3[] {
				new Vector3(-607.5243f, 1035.3f, 9.6968f),
				new Vector3(-607.5243f, 1032.3f, 9.6968f),
				new Vector3(-607.5243f, 1029.3f, 9.6968f),
				new Vector3(-607.5243f, 1026.3f, 9.6968f)
			};
			foreach (Vector3 Spot in SultanSpots) {
				Vehicle StockCar;
				do {
					base.Wait(1);
					StockCar = World.CreateVehicle("sultan", World.GetGroundPosition(Spot));
				} while (!Exists(StockCar));
				StockCar.Heading = 90;
                vehlist.Add(StockCar);
			}
			Vector3[] SultanRsSpots = new Vector3[] {
				new Vector3(-619.0148f, 1037.8972f, 9.663f),
				new Vector3(-619.0148f, 1040.8972f, 9.663f),
				new Vector3(-619.0148f, 1043.8972f, 9.663f),
				new Vector3(-612.9f, 1047.7072f, 9.6756f)
			};
			foreach (Vector3 Spot in SultanRsSpots) {
				Vehicle StockCar;
				do {
					base.Wait(1);
					StockCar = World.CreateVehicle("sultanrs", World.GetGroundPosition(Spot));
				} while (!Exists(StockCar));
				StockCar.Heading = 90;
				vehlist.Add(StockCar);
			}
			Vector3[] Pmp600Spots = new Vector3[] {
				new Vector3(-613.62f, 1050.7072f, 9.6756f),
				new Vector3(-614.04f, 1053.7072f, 9.6756f),
				new Vector3(-614.46f, 1056.7072f, 9.6756f),
				new Vector3(-615.18f, 1059.7072f, 9.6756f),
				new Vector3(-615.48f, 1062.7072f, 9.6756f)
			};
			// The only group with five spots; X shifts slightly from one spot to the next to
			// follow the row.
			foreach (Vector3 Spot in Pmp600Spots) {
				Vehicle StockCar;
				do {
					base.Wait(1);
					StockCar = World.CreateVehicle("pmp600", World.GetGroundPosition(Spot));
				} while (!Exists(StockCar));
				StockCar.Heading = 90;
				vehlist.Add(StockCar);
			}
			//motorcycles
			Vector3[] FaggioSpots = new Vector3[] {
				new Vector3(-627.1726f, 1080.5f, 9.4359f),
				new Vector3(-627.1726f, 1082f, 9.4359f)
			};
			// Motorcycles stand 1.5 apart at X -627.17, all facing 270 like the west car row.
			foreach (Vector3 Spot in FaggioSpots) {
				Vehicle StockCar;
				do {
					base.Wait(1);
					StockCar = World.CreateVehicle("Faggio", World.GetGroundPosition(Spot));
				} while (!Exists(StockCar));
				StockCar.Heading = 270;
				vehlist.Add(StockCar);
			}
			Vector3[] HellfurySpots = new Vector3[] {
				new Vector3(-627.1726f, 1077.5f, 9.4359f),
				new Vector3(-627.1726f, 1079f, 9.4359f)
			};
			foreach (Vector3 Spot in HellfurySpots) {
				Vehicle StockCar;
				do {
					base.Wait(1);
					StockCar = World.CreateVehicle("hellfury", World.GetGroundPosition(Spot));
				} while (!Exists(StockCar));
				StockCar.Heading = 270;
				vehlist.Add(StockCar);
			}
			Vector3[] SanchezSpots = new Vector3[] {
				new Vector3(-627.1726f, 1073f, 9.4359f),
				new Vector3(-627.1726f, 1074.5f, 9.4359f),
				new Vector3(-627.1726f, 1076f, 9.4359f)
			};
			foreach (Vector3 Spot in SanchezSpots) {
				Vehicle StockCar;
				do {
					base.Wait(1);
					StockCar = World.CreateVehicle("sanchez", World.GetGroundPosition(Spot));
				} while (!Exists(StockCar));
				StockCar.Heading = 270;
				vehlist.Add(StockCar);
			}
			Vector3[] PcjSpots = new Vector3[] {
				new Vector3(-627.1726f, 1068.5f, 9.4359f),
				new Vector3(-627.1726f, 1070f, 9.4359f),
				new Vector3(-627.1726f, 1071.5f, 9.4359f)
			};
			foreach (Vector3 Spot in PcjSpots) {
				Vehicle StockCar;
				do {
					base.Wait(1);
					StockCar = World.CreateVehicle("pcj", World.GetGroundPosition(Spot));
				} while (!Exists(StockCar));
				StockCar.Heading = 270;
				vehlist.Add(StockCar);
			}
			Vector3[] Nrg900Spots = new Vector3[] {
				new Vector3(-627.1726f, 1065.5f, 9.4359f),
				new Vector3(-627.1726f, 1067f, 9.4359f)
			};
			foreach (Vector3 Spot in Nrg900Spots) {
				Vehicle StockCar;
				do {
					base.Wait(1);
					StockCar = World.CreateVehicle("nrg900", World.GetGroundPosition(Spot));
				} while (!Exists(StockCar));
				StockCar.Heading = 270;
				vehlist.Add(StockCar);
			}
			Vector3[] ZombiebSpots = new Vector3[] {
				new Vector3(-613.7062f, 1068.3063f, 9.4235f),
				new Vector3(-613.7062f, 1066.8063f, 9.4235f),
				new Vector3(-613.7062f, 1065.3063f, 9.4235f)
			};
			// East-side motorcycles at X -613.7 face 90, matching the east car row.
			foreach (Vector3 Spot in ZombiebSpots) {
				Vehicle StockCar;
				do {
					base.Wait(1);
					StockCar = World.CreateVehicle("zombieb", World.GetGroundPosition(Spot));
				} while (!Exists(StockCar));
				StockCar.Heading = 90;
				vehlist.Add(StockCar);
			}
			Vector3[] BobberSpots = new Vector3[] {
				new Vector3(-613.7062f, 1072.8063f, 9.4235f),
				new Vector3(-613.7062f, 1071.3063f, 9.4235f),
				new Vector3(-613.7062f, 1069.8063f, 9.4235f)
			};
			foreach (Vector3 Spot in BobberSpots) {
				Vehicle StockCar;
				do {
					base.Wait(1);
					StockCar = World.CreateVehicle("bobber", World.GetGroundPosition(Spot));
				} while (!Exists(StockCar));
				StockCar.Heading = 90;
				vehlist.Add(StockCar);
			}
			Vector3[] SchafterSpots = new Vector3[] {
				new Vector3(-612.3064f, 1123.4437f, 9.6586f),
				new Vector3(-612.3064f, 1120.4437f, 9.6586f),
				new Vector3(-612.2064f, 1117.4437f, 9.6586f),
				new Vector3(-612.1064f, 1114.4437f, 9.6586f)
			};
			// This and the following groups sit farther north, Y from about 1099 to 1168, still
			// within 150 of the lot centre, so Spawn_Tick's delete pass reaches them.
			foreach (Vector3 Spot in SchafterSpots) {
				Vehicle StockCar;
				do {
					base.Wait(1);
					StockCar = World.CreateVehicle("Schafter", World.GetGroundPosition(Spot));
				} while (!Exists(StockCar));
				StockCar.Heading = 90;
				vehlist.Add(StockCar);
			}
			Vector3[] MoonbeamSpots = new Vector3[] {
				new Vector3(-626.1721f, 1158.8007f, 9.6734f),
				new Vector3(-626.1721f, 1161.8007f, 9.6734f),
				new Vector3(-626.1721f, 1164.8007f, 9.6734f),
				new Vector3(-626.1721f, 1167.8007f, 9.6734f)
			};
			foreach (Vector3 Spot in MoonbeamSpots) {
				Vehicle StockCar;
				do {
					base.Wait(1);
					StockCar = World.CreateVehicle("Moonbeam", World.GetGroundPosition(Spot));
				} while (!Exists(StockCar));
				StockCar.Heading = 270;
				vehlist.Add(StockCar);
			}
			Vector3[] MinivanSpots = new Vector3[] {
				new Vector3(-600.2594f, 1153.741f, 9.6761f),
				new Vector3(-603.2594f, 1153.741f, 9.6761f),
				new Vector3(-606.2594f, 1153.741f, 9.6761f),
				new Vector3(-609.2594f, 1153.741f, 9.6761f)
			};
			foreach (Vector3 Spot in MinivanSpots) {
				Vehicle StockCar;
				do {
					base.Wait(1);
					StockCar = World.CreateVehicle("minivan", World.GetGroundPosition(Spot));
				} while (!Exists(StockCar));
				// Minivans line up along Y 1153.74, spaced 3 apart in X and facing 0; this is the
				// only group lined up along X.
				StockCar.Heading = 0;
				vehlist.Add(StockCar);
			}
			Vector3[] WestPresSpots = new Vector3[] {
				new Vector3(-626.1721f, 1152.8007f, 9.6734f),
				new Vector3(-626.1721f, 1155.8007f, 9.6734f)
			};
			foreach (Vector3 Spot in WestPresSpots) {
				Vehicle StockCar;
				do {
					base.Wait(1);
					StockCar = World.CreateVehicle("pres", World.GetGroundPosition(Spot));
				} while (!Exists(StockCar));
				StockCar.Heading = 270;
				vehlist.Add(StockCar);
			}
			Vector3[] WestReblaSpots = new Vector3[] {
				new Vector3(-630.639f, 1110.1704f, 9.6697f),
				new Vector3(-630.639f, 1107.1704f, 9.6697f)
			};
			foreach (Vector3 Spot in WestReblaSpots) {
				Vehicle StockCar;
				do {
					base.Wait(1);
					StockCar = World.CreateVehicle("rebla", World.GetGroundPosition(Spot));
				} while (!Exists(StockCar));
				StockCar.Heading = 270;
				vehlist.Add(StockCar);
			}
			Vector3[] RuinerSpots = new Vector3[] {
				new Vector3(-627.7847f, 1121.8567f, 9.6572f),
				new Vector3(-627.7847f, 1124.8567f, 9.6572f),
				new Vector3(-627.7847f, 1127.8567f, 9.6572f),
				new Vector3(-627.7847f, 1130.8567f, 9.6572f)
			};
			foreach (Vector3 Spot in RuinerSpots) {
				Vehicle StockCar;
				do {
					base.Wait(1);
					StockCar = World.CreateVehicle("ruiner", World.GetGroundPosition(Spot));
				} while (!Exists(StockCar));
				StockCar.Heading = 270;
				vehlist.Add(StockCar);
			}
			Vector3[] WestSentinelSpots = new Vector3[] {
				new Vector3(-627.7847f, 1133.8567f, 9.6572f)
			};
			// A single Sentinel closes the west row after the Ruiners; three more stand in the
			// east row in the group below.
			foreach (Vector3 Spot in WestSentinelSpots) {
				Vehicle StockCar;
				do {
					base.Wait(1);
					StockCar = World.CreateVehicle("Sentinel", World.GetGroundPosition(Spot));
				} while (!Exists(StockCar));
				StockCar.Heading = 270;
				vehlist.Add(StockCar);
			}
			Vector3[] EastSentinelSpots = new Vector3[] {
				new Vector3(-613.4579f, 1135.5533f, 9.6661f),
				new Vector3(-613.4579f, 1138.5533f, 9.6661f),
				new Vector3(-613.4579f, 1141.5533f, 9.6661f)
			};
			foreach (Vector3 Spot in EastSentinelSpots) {
				Vehicle StockCar;
				do {
					base.Wait(1);
					StockCar = World.CreateVehicle("Sentinel", World.GetGroundPosition(Spot));
				} while (!Exists(StockCar));
				StockCar.Heading = 90;
				vehlist.Add(StockCar);
			}
			Vector3[] EastPresSpots = new Vector3[] {
				new Vector3(-613.4579f, 1144.5533f, 9.6661f),
				new Vector3(-613.4579f, 1147.5533f, 9.6661f)
			};
			foreach (Vector3 Spot in EastPresSpots) {
				Vehicle StockCar;
				do {
					base.Wait(1);
					StockCar = World.CreateVehicle("pres", World.GetGroundPosition(Spot));
				} while (!Exists(StockCar));
				StockCar.Heading = 90;
				vehlist.Add(StockCar);
			}
			Vector3[] EastReblaSpots = new Vector3[] {
				new Vector3(-611.8064f, 1111.4437f, 9.6586f)
			};
			foreach (Vector3 Spot in EastReblaSpots) {
				Vehicle StockCar;
				do {
					base.Wait(1);
					StockCar = World.CreateVehicle("Rebla", World.GetGroundPosition(Spot));
				} while (!Exists(StockCar));
				StockCar.Heading = 90;
				vehlist.Add(StockCar);
			}
			Vector3[] BlistaSpots = new Vector3[] {
				new Vector3(-607.032f, 1099, 9.7075f),
				new Vector3(-607.032f, 1102, 9.7075f),
				new Vector3(-607.032f, 1105, 9.7075f),
				new Vector3(-607.032f, 1108, 9.7075f)
			};
			foreach (Vector3 Spot in BlistaSpots) {
				Vehicle StockCar;
				do {
					base.Wait(1);
					// Last group; after it, vehlist holds 74 more entries than before the call.
					StockCar = World.CreateVehicle("Blista", World.GetGroundPosition(Spot));
				} while (!Exists(StockCar));
				StockCar.Heading = 90;
				vehlist.Add(StockCar);
			}
		}
}
