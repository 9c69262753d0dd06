/*
 * Simulates airflow across the spaceship grid. MoveAir prepares every cell, clears the actors'
 * push counters, then runs 100 sweeps in which each empty, eligible cell pulls one unit of air
 * from its fullest donating neighbour. Each transfer spends movement budget on both cells. Any
 * actor standing on the donor gets a push tallied at the index of the inverse of the suction
 * direction.
 */
using UnityEngine;
using Eggs;
using System;

public class AirManager : CommandMonoBehaviour {
    public static AirManager Instance;

    public void MoveAir() {
        // Reset things

        var spaceship = SpaceshipManager.Instance.Spaceship;
        int width = spaceship.Width;
        int height = spaceship.Height;
        for (int j = 0; j < height; j++) {
            for (int i = 0; i < width; i++) {
                var cell = spaceship.GetCell(i, j);
                cell.PrepForAirflow();
            }
        }
        
        ActorManager.Instance.ResetAllAirPushes();

        // The two flags cycle through four scan orders: forward, reversed x, reversed y, then both
        // reversed. So 100 passes run each order 25 times and no sweep direction is favoured.
        var reversedX = false;
        var reversedY = false;
        for (int i = 0; i < 100; i++) {
            doAirMovement(reversedX, reversedY);
            reversedX = !reversedX;
            if (reversedX == false) {
                reversedY = !reversedY;
            }
        }
    }

    void Awake() {
        Instance = this;
    }

    void doAirMovement(bool reversedX, bool reversedY) {
        var spaceship = SpaceshipManager.Instance.Spaceship;
        int width = spaceship.Width;
        int height = spaceship.Height;
        var startY = reversedY ? height - 1 : 0;
        var startX = reversedX ? width - 1 : 0;
        var yIterator = reversedY ? -1 : 1;
        var xIterator = reversedX ? -1 : 1;
        
        // The ">= 0" half of the condition ends a reversed scan once the index drops below zero.
        for (int j = startY; j < height && j >= 0; j+=yIterator) {
            
            for (int i = startX; i < width && i >= 0; i+=xIterator) {

                var info = spaceship.GetCell(i, j);

                if (canAcceptAir(info)) {
                    var suctionDir = getSuctionDir(spaceship, info, i, j);
                    
                    if (suctionDir != Dpad.Invalid) {
                        // A vacuum with charges left swallows the pulled air instead of storing
                        // it, spending one charge.
                        if (info.VacuumsLeft > 0) {
                            info.VacuumsLeft--;
                        }
                        else if (info.VacuumPower == 0) {
                            info.Air++;
                        }
                        info.AirMovementRemaining--;

                        if (suctionDir != Dpad.Invalid) {
                            var pushX = i;
                            var pushY = j;

                            // Example: an empty cell at (2,3) whose east neighbour holds 2 air
                            // ends with 1 air and the neighbour with 1. An actor on the neighbour
                            // gets one push at index East.Inverse().
                            DirectionHelpers.MovePointsInDirection(ref pushX, ref pushY, suctionDir);
                            
                            var pushingCell = spaceship.GetCell(pushX, pushY);
                            pushingCell.Air--;
                            
                            pushingCell.AirMovementRemaining--;
                            
                            var actor = ActorManager.Instance.GetActor(pushX, pushY);
                            if (actor != null) {
                                actor.AirPushes[(int)suctionDir.Inverse()]++;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only empty cells with movement budget left take air; a vacuum cell takes it only while it
    /// still has charges.
    /// </summary>
    bool canAcceptAir(CellInfo info) {
        if (info.CellType == CellType.outerSpace) {
            return false;
        }
        if (info.Air > 0) {
            return false;
        }

        if (info.AirMovementRemaining <= 0) {
            return false;
        }

        if (info.VacuumPower > 0 && info.VacuumsLeft <= 0) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Donors need no air check here, because getSuctionDir only picks a neighbour holding more air
    /// than the receiver.
    /// </summary>
    bool canDonateAir(CellInfo info) {
        if (info.CellType == CellType.outerSpace) {
            return false;
        }
        if (info.VacuumPower > 0) {
            return false;
        }

        if (info.AirMovementRemaining <= 0) {
            return false;
        }
        return true;
    }

    Dpad getSuctionDir(Spaceship ship, CellInfo info, int x, int y) {
        var a = info.Air;
        var suctionDir = Dpad.Invalid;
        // For a receiver with no air, or for a vacuum, the threshold is 0, so any neighbour
        // holding more air qualifies.
        var largestAirmassDif = info.VacuumPower > 0 || info.Air <= 0 ? 0 : 1;
        var currentAirmassDif = 0;
        CellInfo nextInfo = null;
        int nextX = x; int nextY = y;
        // The scan starts at a random direction, and only a strictly larger difference replaces
        // the current choice, so ties between equally full neighbours are broken randomly.
        int shift = UnityEngine.Random.Range(0, 4);
        for (int i = 0; i < 4; i++) {
            nextX = x; nextY = y;
            // The cast relies on enum values 0 to 3 being directions; an Invalid value is only
            // logged.
            var nextDir = (Dpad)((i + shift) % 4);
            if (nextDir == Dpad.Invalid) {
                Log.Error("Invalid dir at {0}, {1}", x, y);
            }
            DirectionHelpers.MovePointsInDirection(ref nextX, ref nextY, nextDir);
            nextInfo = ship.GetCell(nextX, nextY);
            currentAirmassDif = nextInfo.Air - a;

            if (canDonateAir(nextInfo) && currentAirmassDif > largestAirmassDif) {
                largestAirmassDif = currentAirmassDif;
                suctionDir = nextDir;
            }
        }

        return suctionDir;
    }

}
