/*
 * Wraps an Opponents model for a fight and keeps the current Health apart from the model's Health.
 * The model's value serves as the starting value that construction and ResetHealth copy in;
 * DestroyOpponents marks the model itself.
 */
using UnityEngine;
using ClickerCore.Model;
using ClickerCore;

namespace ClickerCore
{
    public class OpponentsController
    {
        // Accessible properties
        public long Health { get; set; }
        public long StartingHealth { get { return this.Opponents.Health; } }
        public bool Destroyed { get { return this.Opponents.Destroyed; } }
        public int Quantity { get { return this.Opponents.Quantity; } }

        // Variables
        private Opponents Opponents;

        // Constructors
        public OpponentsController(Opponents opponents)
        {
            this.SetUpOpponents(opponents);
        }

        // Methodes
        public void ResetHealth()
        {
            this.Health = this.Opponents.Health;
        }
        public void DestroyOpponents()
        {
            // This writes to the shared model, so the change is visible wherever that Opponents
            // object is used.
            this.Opponents.Destroyed = true;
        }

        // Helper methodes
        private void SetUpOpponents(Opponents opponents)
        {
            this.Opponents = opponents;
            this.Health = opponents.Health;
        }
    }
}
