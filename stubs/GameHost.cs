// Stand-in of the game's own side, not the game: the world that the script API of GTA.cs reads
// and changes, and what the game does to it that a script never calls (the player's moves, keys
// and damage, and the ticks). The tests and example/ drive the script through it.
using System.Collections.Generic;
using System.Windows.Forms;

namespace GTA
{
    public static class GameHost
    {
        /// <summary>
        /// Health of a vehicle as it is created.
        /// </summary>
        public const int StartingHealth = 1000;

        public static readonly List<Vehicle> Vehicles = new List<Vehicle>();
        public static readonly List<Ped> Peds = new List<Ped>();
        public static readonly List<Blip> Blips = new List<Blip>();
        public static readonly HashSet<Keys> KeysHeld = new HashSet<Keys>();
        public static string ScreenText = "";
        public static Player Player;

        /// <summary>
        /// Starts an empty world with the player on foot at the given place, no money and not
        /// wanted.
        /// </summary>
        public static void NewWorld(Vector3 playerPosition)
        {
            Vehicles.Clear();
            Peds.Clear();
            Blips.Clear();
            KeysHeld.Clear();
            ScreenText = "";
            Player = new Player(AddPed(playerPosition));
        }

        public static Ped AddPed(Vector3 position)
        {
            Ped ped = new Ped();
            ped.Position = position;
            Peds.Add(ped);
            return ped;
        }

        /// <summary>
        /// Moves the player, with the vehicle the player sits in.
        /// </summary>
        public static void MovePlayer(Vector3 position)
        {
            Ped character = Player.Character;
            if (character.CurrentVehicle != null)
            {
                character.CurrentVehicle.Position = position;
            }
            character.Position = position;
        }

        public static void PutPlayerInto(Vehicle vehicle)
        {
            Player.Character.CurrentVehicle = vehicle;
        }

        /// <summary>
        /// The player damages the vehicle: by the player's car while driving, else on foot.
        /// </summary>
        public static void Damage(Vehicle vehicle, int amount)
        {
            Ped character = Player.Character;
            vehicle.DamagedBy.Add(character.CurrentVehicle ?? (Entity)character);
            vehicle.Health -= amount;
        }

        /// <summary>
        /// Fires the script's Tick with the given keys held down for that tick only.
        /// </summary>
        public static void FireTick(Script script, params Keys[] keysHeld)
        {
            KeysHeld.UnionWith(keysHeld);
            script.RaiseTick();
            KeysHeld.Clear();
        }
    }
}
