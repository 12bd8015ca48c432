// Plays the script host's part for CarDealerShip3 on the stand-in world of stubs/: it loads the
// script, fires its ticks and passes on the player's actions, read one a line from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using GTA;

public static class Program
{
    /// <summary>
    /// Printed for an unknown command, a wrong argument count, a bad number or a missing vehicle,
    /// in place of the status line.
    /// </summary>
    private const string Usage = "usage: car MODEL X Y Z | ped X Y Z | load | tick [N] | goto X Y Z | enter MODEL"
        + " | press E|F|G | money N | wanted N | damage MODEL N";

    /// <summary>
    /// The player starts here, and the status line measures the distance and counts within 150 from
    /// this point.
    /// </summary>
    private static readonly Vector3 Lot = new Vector3(-620f, 1060f, 9.25f);

    public static void Main()
    {
        GameHost.NewWorld(Lot);
        CarDealerShip3 script = null;
        // Keys queued by press commands; they are held only for the first tick of the next tick
        // command and then dropped.
        Keys[] pressed = new Keys[0];
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Null separators split on any whitespace, and empty entries are dropped, so a blank
            // line is skipped without a status line.
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            try
            {
                // The key joins the command and its argument count, e.g. "car sultan 1 2 3"
                // becomes "car/4"; any other count falls to default.
                switch (words[0] + "/" + (words.Length - 1))
                {
                    case "car/4":
                        World.CreateVehicle(words[1], Point(words, 2));
                        break;
                    case "ped/3":
                        GameHost.AddPed(Point(words, 1));
                        break;
                    case "load/0":
                        script = new CarDealerShip3();
                        Blip blip = GameHost.Blips[0];
                        Console.WriteLine("blip \"" + blip.Name + "\" at " + blip.Position);
                        break;
                    case "tick/0":
                    case "tick/1":
                        // "tick" fires one tick, "tick 3" fires three; before load, or with a
                        // count under 1, the usage line is printed instead.
                        int count = words.Length > 1 ? Number(words[1]) : 1;
                        if (script == null || count < 1)
                        {
                            throw new FormatException();
                        }
                        for (int i = 0; i < count; i++)
                        {
                            GameHost.FireTick(script, i == 0 ? pressed : new Keys[0]);
                        }
                        pressed = new Keys[0];
                        break;
                    case "goto/3":
                        GameHost.MovePlayer(Point(words, 1));
                        break;
                    case "enter/1":
                        // Nearest skips the car the player sits in, so "enter sultan" inside a
                        // sultan moves the player to another one.
                        GameHost.PutPlayerInto(Nearest(words[1]));
                        break;
                    case "press/1":
                        if (words[1] != "E" && words[1] != "F" && words[1] != "G")
                        {
                            throw new FormatException();
                        }
                        // Enum.Parse maps the letter to the Keys member of that name; repeated
                        // presses accumulate, and FireTick's HashSet merges duplicates.
                        pressed = pressed.Concat(new[] { (Keys)Enum.Parse(typeof(Keys), words[1]) }).ToArray();
                        break;
                    case "money/1":
                        GameHost.Player.Money = Number(words[1]);
                        break;
                    case "wanted/1":
                        GameHost.Player.WantedLevel = Number(words[1]);
                        break;
                    case "damage/2":
                        GameHost.Damage(Nearest(words[1]), Number(words[2]));
                        break;
                    default:
                        throw new FormatException();
                }
            }
            catch (Exception e) when (e is FormatException || e is OverflowException)
            {
                Console.WriteLine(Usage);
                continue;
            }
            PrintStatus();
        }
    }

    private static int Number(string word)
    {
        return int.Parse(word, CultureInfo.InvariantCulture);
    }

    private static Vector3 Point(string[] words, int first)
    {
        // Takes the three words from first, e.g. first 2 of "car sultan 1 2 3" gives (1, 2, 3);
        // invariant culture reads "9.25" the same in any locale.
        float[] xyz = words.Skip(first).Select(word => float.Parse(word, CultureInfo.InvariantCulture)).ToArray();
        return new Vector3(xyz[0], xyz[1], xyz[2]);
    }

    /// <summary>
    /// The nearest vehicle of that model, other than the one the player sits in.
    /// </summary>
    private static Vehicle Nearest(string model)
    {
        Ped character = GameHost.Player.Character;
        // On foot, CurrentVehicle is null and every car of the model is a candidate; OrderBy is
        // stable, so equally near cars keep creation order.
        Vehicle nearest = GameHost.Vehicles.Where(vehicle => vehicle.Model == model && vehicle != character.CurrentVehicle)
            .OrderBy(vehicle => vehicle.Position.DistanceTo(character.Position)).FirstOrDefault();
        if (nearest == null)
        {
            // A FormatException, so the main loop prints the usage line.
            throw new FormatException("no " + model + " in the world");
        }
        return nearest;
    }

    private static void PrintStatus()
    {
        Player player = GameHost.Player;
        // Seated, the character's Position is the car's; the 150 counts include the player's own
        // ped when near the lot.
        Vehicle car = player.Character.CurrentVehicle;
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
            "screen \"{0}\" | money {1} | wanted {2} | {3} | {4:0.0} from lot | near lot: {5} vehicles, {6} peds",
            GameHost.ScreenText, player.Money, player.WantedLevel,
            car == null ? "on foot" : "in " + car.Model + " (engine " + (car.EngineRunning ? "on" : "off") + ")",
            player.Character.Position.DistanceTo(Lot), World.GetVehicles(Lot, 150f).Length, World.GetPeds(Lot, 150f).Length));
    }
}
