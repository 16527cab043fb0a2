using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This is an generic script to allow tobor to find objects in the scene.
///
/// This is used by many other wrappers
/// as it is useful for any item that the player will likely consider picking up,
/// deleting, or observing.
///
/// This allows both the player and Tobor to know
/// what thing is which through descriptors.
/// </summary>
public class ThingsGolemCaresAbout : MonoBehaviour
{
    /// <summary>
    /// A description to be used by scripts to interpret items.
    /// For example, a potion could have a description of "potion" or
    /// "" + "whiteDrink" + "food" while a set of armor
    /// could have "Armor" and "top", or a coin could 
    /// only have the descriptor of "coin".
    /// </summary>
    public List<string> description;

    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
}
