// Stand-in of the game's native calls (namespace GTA.Native), not the game: each native that
// src/CarDealerShip3.cs calls by name is computed from the world that GameHost keeps.
using System;
using System.Linq;

namespace GTA.Native
{
    /// <summary>
    /// One argument of a native call.
    /// </summary>
    public class Parameter
    {
        internal readonly object Value;

        private Parameter(object value)
        {
            Value = value;
        }

        public static implicit operator Parameter(float value) { return new Parameter(value); }

        public static implicit operator Parameter(int value) { return new Parameter(value); }

        public static implicit operator Parameter(bool value) { return new Parameter(value); }

        public static implicit operator Parameter(Vehicle value) { return new Parameter(value); }

        public static implicit operator Parameter(Ped value) { return new Parameter(value); }
    }

    public static class Function
    {
        public static void Call(string name, params Parameter[] arguments)
        {
            Call<object>(name, arguments);
        }

        /// <summary>
        /// Runs a native by its name, without regard to case.
        /// </summary>
        public static T Call<T>(string name, params Parameter[] arguments)
        {
            switch (name.ToUpperInvariant())
            {
                case "CLEAR_AREA":
                    ClearArea(new Vector3((float)arguments[0].Value, (float)arguments[1].Value,
                        (float)arguments[2].Value), (float)arguments[3].Value);
                    return default(T);
                case "HAS_CAR_BEEN_DAMAGED_BY_CAR":
                case "HAS_CAR_BEEN_DAMAGED_BY_CHAR":
                    Vehicle vehicle = (Vehicle)arguments[0].Value;
                    return (T)(object)vehicle.DamagedBy.Contains(arguments[1].Value);
                case "CLEAR_CAR_LAST_DAMAGE_ENTITY":
                    ((Vehicle)arguments[0].Value).DamagedBy.Clear();
                    return default(T);
                default:
                    throw new NotSupportedException("The stand-in does not compute the native " + name);
            }
        }

        /// <summary>
        /// Removes the peds and vehicles within the radius, but the player's character, its
        /// vehicle and peds required for mission.
        /// </summary>
        private static void ClearArea(Vector3 centre, float radius)
        {
            Ped player = GameHost.Player.Character;
            foreach (Ped ped in World.GetPeds(centre, radius).Where(ped => ped != player && !ped.isRequiredForMission))
            {
                ped.Delete();
            }
            foreach (Vehicle vehicle in World.GetVehicles(centre, radius).Where(vehicle => vehicle != player.CurrentVehicle))
            {
                vehicle.Delete();
            }
        }
    }
}
