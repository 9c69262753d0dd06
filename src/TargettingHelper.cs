/*
 * Measures how far a straight shot travels from a tile before it reaches something that cannot be
 * shot through.
 */
using LitJson;
using UnityEngine;
using Eggs;

public static class TargettingHelper {
    public static int ShotDistance(int startX, int startY, Dpad direction, int maxDistance, out int endX, out int endY) {
        int dx = 0;
        int dy = 0;
        int distance = 0;
        switch (direction) {
            case Dpad.North:
                dy = 1;
                break;
            case Dpad.South:
                dy = -1;
                break;
            case Dpad.West:
                dx = -1;
                break;
            case Dpad.East:
                dx = 1;
                break;
        }
        endX = startX;
        endY = startY;
        
        // The count includes the blocking tile. From (0,0) heading East with max 5 and (3,0)
        // blocked, it returns 3 with the end at (3,0); with no blocker it returns maxDistance.
        // North is +y.
        for (int i = 1; i <= maxDistance; i++) {
            distance++;
            endX += dx;
            endY += dy;
            if (Rules.TileCanBeShotThrough(endX, endY) == false) {
                return distance;
            }
        }
        return distance;
    }
}
