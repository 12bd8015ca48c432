// Stand-in of the game's script API (namespace GTA), not the game: the game and its script host
// can't be had here. It keeps one plain world in memory (GameHost) and has only the members that
// src/CarDealerShip3.cs calls, written from those calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace GTA
{
    /// <summary>
    /// Base class of a script. The host creates it and raises Tick every Interval ms.
    /// </summary>
    public abstract class Script
    {
        public event EventHandler Tick;

        public int Interval { get; set; }

        public Player Player
        {
            get { return GameHost.Player; }
        }

        /// <summary>
        /// Lets game time pass. Nothing in this world moves by itself, so there is nothing to
        /// advance and it returns at once instead of blocking the program.
        /// </summary>
        public void Wait(int milliseconds)
        {
        }

        public bool Exists(Vehicle vehicle)
        {
            return GameHost.Vehicles.Contains(vehicle);
        }

        public bool Exists(Blip blip)
        {
            return GameHost.Blips.Contains(blip);
        }

        public bool isKeyPressed(Keys key)
        {
            return GameHost.KeysHeld.Contains(key);
        }

        internal void RaiseTick()
        {
            if (Tick != null)
            {
                Tick(this, EventArgs.Empty);
            }
        }
    }

    public class Player
    {
        public Player(Ped character)
        {
            Character = character;
        }

        public Ped Character { get; private set; }

        public int WantedLevel { get; set; }

        public int Money { get; set; }

        public bool CanControlCharacter { get; set; }
    }

    /// <summary>
    /// What peds and vehicles share: a place in the world, and release or removal.
    /// </summary>
    public abstract class Entity
    {
        private Vector3 position;

        public virtual Vector3 Position
        {
            get { return position; }
            set { position = value; }
        }

        public float Heading { get; set; }

        /// <summary>
        /// Set by NoLongerNeeded. The game would cull such an entity in its own time; this world
        /// only keeps the mark.
        /// </summary>
        public bool Released { get; private set; }

        public void NoLongerNeeded()
        {
            Released = true;
        }

        public void Delete()
        {
            GameHost.Vehicles.Remove(this as Vehicle);
            GameHost.Peds.Remove(this as Ped);
        }
    }

    public class Ped : Entity
    {
        public Ped()
        {
            Task = new PedTasks(this);
        }

        /// <summary>
        /// The vehicle the ped sits in, or null on foot.
        /// </summary>
        public Vehicle CurrentVehicle { get; internal set; }

        public bool isRequiredForMission { get; set; }

        public PedTasks Task { get; private set; }

        /// <summary>
        /// A ped in a vehicle is where the vehicle is.
        /// </summary>
        public override Vector3 Position
        {
            get { return CurrentVehicle != null ? CurrentVehicle.Position : base.Position; }
            set { base.Position = value; }
        }

        public bool isInVehicle()
        {
            return CurrentVehicle != null;
        }

        public bool isInVehicle(Vehicle vehicle)
        {
            return CurrentVehicle != null && CurrentVehicle == vehicle;
        }

        /// <summary>
        /// The point at offset X to the right, Y ahead and Z up of the ped. Heading 0 faces +Y
        /// and turns anticlockwise.
        /// </summary>
        public Vector3 GetOffsetPosition(Vector3 offset)
        {
            double angle = Heading * Math.PI / 180.0;
            float sin = (float)Math.Sin(angle);
            float cos = (float)Math.Cos(angle);
            return new Vector3(Position.X + offset.X * cos - offset.Y * sin,
                Position.Y + offset.X * sin + offset.Y * cos, Position.Z + offset.Z);
        }
    }

    public class PedTasks
    {
        private readonly Ped ped;

        internal PedTasks(Ped ped)
        {
            this.ped = ped;
        }

        public void LeaveVehicle()
        {
            if (ped.CurrentVehicle != null)
            {
                ped.Position = ped.CurrentVehicle.Position;
                ped.CurrentVehicle = null;
            }
        }
    }

    public class Vehicle : Entity
    {
        internal Vehicle(Model model, Vector3 position)
        {
            Model = model;
            Position = position;
            Health = GameHost.StartingHealth;
        }

        public Model Model { get; private set; }

        public int Health { get; internal set; }

        public bool EngineRunning { get; set; }

        /// <summary>
        /// The cars and peds that have damaged this vehicle.
        /// </summary>
        internal readonly List<Entity> DamagedBy = new List<Entity>();
    }

    /// <summary>
    /// A vehicle model, named as the game names it. Names compare without regard to case.
    /// </summary>
    public struct Model
    {
        private readonly string name;

        public Model(string name)
        {
            this.name = name;
        }

        public static implicit operator Model(string name)
        {
            return new Model(name);
        }

        public static bool operator ==(Model left, Model right)
        {
            return string.Equals(left.name, right.name, StringComparison.OrdinalIgnoreCase);
        }

        public static bool operator !=(Model left, Model right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            return obj is Model && this == (Model)obj;
        }

        public override int GetHashCode()
        {
            return (name ?? "").ToLowerInvariant().GetHashCode();
        }

        public override string ToString()
        {
            return name;
        }
    }

    public enum BlipIcon
    {
        WorldShop_GunAndCarmod
    }

    public enum BlipDisplay
    {
        ArrowAndMap
    }

    /// <summary>
    /// A marker on the map.
    /// </summary>
    public class Blip
    {
        private Blip(Vector3 position)
        {
            Position = position;
        }

        public static Blip AddBlip(Vector3 position)
        {
            Blip blip = new Blip(position);
            GameHost.Blips.Add(blip);
            return blip;
        }

        public BlipIcon Icon { get; set; }

        public string Name { get; set; }

        public BlipDisplay Display { get; set; }

        public Vector3 Position { get; private set; }
    }

    public static class World
    {
        public static Vehicle CreateVehicle(Model model, Vector3 position)
        {
            Vehicle vehicle = new Vehicle(model, position);
            GameHost.Vehicles.Add(vehicle);
            return vehicle;
        }

        public static Ped[] GetPeds(Vector3 position, float radius)
        {
            return GameHost.Peds.Where(ped => ped.Position.DistanceTo(position) <= radius).ToArray();
        }

        public static Vehicle[] GetVehicles(Vector3 position, float radius)
        {
            return GameHost.Vehicles.Where(vehicle => vehicle.Position.DistanceTo(position) <= radius).ToArray();
        }

        /// <summary>
        /// This world has no terrain: every point already stands on the ground.
        /// </summary>
        public static Vector3 GetGroundPosition(Vector3 position)
        {
            return position;
        }
    }

    public static class Game
    {
        public static void DisplayText(string text)
        {
            DisplayText(text, 0);
        }

        /// <summary>
        /// The text stays until the next one; no time passes in this world to take it away.
        /// </summary>
        public static void DisplayText(string text, int milliseconds)
        {
            GameHost.ScreenText = text;
        }
    }

    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public float DistanceTo(Vector3 other)
        {
            float dx = X - other.X, dy = Y - other.Y, dz = Z - other.Z;
            return (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        public override string ToString()
        {
            return "(" + X + ", " + Y + ", " + Z + ")";
        }
    }
}
