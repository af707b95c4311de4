/*
 * Identifies a room by story and room number plus its scene name, and converts both ways between
 * the numbers and names of the form Room-SxxRyy.
 */
using System;
using UnityEngine;

public class RoomInfo
{
    public string scene;

    public int storyID;
    public int roomID;

    public RoomInfo()
    {

    }

    public void Create(string pLevelName)
    {
        scene = pLevelName;

        var baseName = pLevelName.Replace("Room-", string.Empty);
        // Reads the two digits after the first S and after the first R of the name once "Room-" is
        // removed: "Room-S01R03" gives story 1 and room 3.
        storyID = Int32.Parse(baseName.Substring(baseName.IndexOf('S') + 1, 2));
        roomID = Int32.Parse(baseName.Substring(baseName.IndexOf('R') + 1, 2));
    }

    public void Create(int pStory, int pRoom)
    {
        storyID = pStory;
        roomID = pRoom;
        scene = string.Format("Room-S{0:00}R{1:00}", storyID, roomID);
    }

    /// <summary>
    /// Returns null after the last room number, RoomsDatabase.ROOMS. The story number is never
    /// advanced.
    /// </summary>
    public RoomInfo Next()
    {
        RoomInfo next = new RoomInfo();

        if (roomID < RoomsDatabase.ROOMS)
        {
            next.Create(storyID, roomID + 1);
        }
        else
        {
            next = null;
        }

        return next;
    }
}
