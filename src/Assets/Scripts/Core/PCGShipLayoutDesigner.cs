/*
 * Lays rooms out as columns of 5×5 rooms on a 6-cell pitch, which leaves one cell between
 * neighbours. Each column gets a random length, either the full count or one less, and a random
 * starting offset within the leftover space. Room functions are drawn at random from the
 * serialized list through the instance stored by Awake.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates a layout based on room positions and style.
/// </summary>
public class PCGShipLayoutDesigner : MonoBehaviour
{
    #region Fields

    static PCGShipLayoutDesigner _instance;

    [SerializeField]
    string[] _roomFunctions = new string[] { "crew", "engineering", "bio", "cargo" };

    #endregion

    public static PCGShipInfoLayout Generate(PCGShipInfoDesigner info, int paddingX = 0, int paddingY = 0, int width = 0, int height = 0)
    {
        PCGShipInfoLayout info2 = new PCGShipInfoLayout();

        List<PCGShipInfoLayout.Room> rooms = new List<PCGShipInfoLayout.Room>();
        
        // When width or height is given, it bounds the area; otherwise the ship size minus padding
        // is used. ycheck sets the number of columns and xcheck the rooms per column, so a width
        // of 40 gives 39/6 = 6 columns.
        int ycheck = width > 0 ? width - 1 : info.Height - (1 + paddingX);
        int xcheck = height > 0 ? height - 1 : info.Width - (1 + paddingY);

        int roomsCubed = 6;

        int xRooms = ycheck / roomsCubed;
        int yRooms = xcheck / roomsCubed;

        int unusedX = 1 + paddingX;

        for (int q = 0; q < xRooms; q++)
        {
            // With yRooms at 4, a column holds 4 or 3 rooms with even odds.
            int designLength = UnityEngine.Random.Range(0, 2) == 0 ? yRooms : yRooms - 1;

            int unusedY = xcheck - (designLength*roomsCubed);

            // Caps the random offset range at 5 so the column starts within one pitch. For
            // example, xcheck 29 with 3 rooms leaves 11, which is capped to 5, giving a start of
            // paddingY + 1 + 0..4.
            if (unusedY >= roomsCubed)
            {
                unusedY = roomsCubed - 1;
            }

            int spaceUnder = unusedY > 0 ? paddingY + 1 + UnityEngine.Random.Range(0, unusedY) : 1 + paddingY;

            for (int w = 0; w < designLength; w++)
            {
                rooms.Add(new PCGShipInfoLayout.Room{ X = unusedX, Y = spaceUnder, Width = roomsCubed - 1, Height = roomsCubed - 1, Function = getARoom() });

                spaceUnder += roomsCubed;
            }

            unusedX += roomsCubed;
        }

        info2.Rooms = rooms.ToArray();
        
        return info2;
    }

    #region Unity Methods

    void Awake()
    {
        _instance = this;
    }

    #endregion

    #region Methods

    static string getARoom()
    {
        int qty = _instance._roomFunctions.Length;

        return _instance._roomFunctions[UnityEngine.Random.Range(0, qty)];
    }
    #endregion
}
