/*
 * Exposes one static handler slot for a game-complete event.
 */
using System;
using UnityEngine;

public class GameEvents
{
    public static EventHandler OnGameComplete;
}
