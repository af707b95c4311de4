/*
 * Tests RoomInfo scene-name parsing and room stepping, and RoomsDatabase lock and has-run flags,
 * on fresh objects without entering a room.
 */
using UnityEngine;
using Xunit;

public class RoomsTests : GameHost
{
    [Fact]
    public void RoomInfoMapsSceneNamesAndWalksTheThreeRooms()
    {
        var info = new RoomInfo();
        info.Create("Room-S07R02");
        Assert.Equal((7, 2), (info.storyID, info.roomID));

        // The third room of a story is the last: its Next returns null.
        var next = info.Next();
        Assert.Equal("Room-S07R03", next.scene);
        Assert.Equal((7, 3), (next.storyID, next.roomID));
        Assert.Null(next.Next());
    }

    [Fact]
    public void RoomsDatabaseLocksUnlocksAndRemembersRuns()
    {
        var database = ScriptableObject.CreateInstance<RoomsDatabase>();
        database.LockStory(4, true);
        Assert.True(database.CheckStoryLocked(4));
        database.UnlockAll();
        Assert.False(database.CheckStoryLocked(4));

        database.SetRoomHasRun(3, 2, true);
        Assert.True(database.CheckRoomHasRun(3, 2));
        Assert.False(database.CheckRoomHasRun(3, 1));
        database.ResetAllHasBeenRun();
        Assert.False(database.CheckRoomHasRun(3, 2));
    }

    [Fact]
    public void LockAllNeverLocksStoryOneAndSkipsTheGivenStories()
    {
        var database = ScriptableObject.CreateInstance<RoomsDatabase>();
        // Stories 3 and 5 are exempt, and story 1 stays unlocked without being listed; STORIES,
        // the highest id, is locked.
        database.LockAll(new[] { 3, 5 });

        Assert.False(database.CheckStoryLocked(1));
        Assert.False(database.CheckStoryLocked(3));
        Assert.False(database.CheckStoryLocked(5));
        Assert.True(database.CheckStoryLocked(2));
        Assert.True(database.CheckStoryLocked(RoomsDatabase.STORIES));
    }
}
