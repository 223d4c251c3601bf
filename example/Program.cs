using System;
using UnityEngine;

/// <summary>
/// Builds the room, plays the input script from standard input and prints the HUD once a simulated
/// second.
/// </summary>
public static class Program {
    public static void Main() {
        var room = Room.Build();
        room.afterFrame = () => {
            if (Time.frameCount % 50 == 0) {
                Console.WriteLine(room.Hud());
            }
        };
        string line;
        while ((line = Console.ReadLine()) != null) {
            room.Play(line);
        }
    }
}
