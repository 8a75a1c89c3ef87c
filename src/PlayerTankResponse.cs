/*
 * Pairs a success flag with a tank object so both come back as one result.
 */
using UnityEngine;

public class PlayerTankResponse
{
    public bool Success;
    public PlayerTank_object Draw;

    public PlayerTankResponse(bool succes, PlayerTank_object draw)
    {
        Success = succes;
        Draw = draw;
    }
}
