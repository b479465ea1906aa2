// The demo scene: a Game / Part / Room / Plane tree of templates holding a door, a lamp, a bell and an exit,
// and an inventory, whose content is saved on quit.
// Clicking the door prints, fades it to half alpha over half a second, then signals the lamp, which prints;
// clicking the exit quits the game.
using UnityEngine;
using static SceneBuilder;

public static class DemoScene
{
    public const string Name = "Demo";

    public static void Build()
    {
        PlaneObjectVisual door = Template<PlaneObjectVisual>("Door", 200, 300, 400, 384);
        PlaneObjectVisual lamp = Template<PlaneObjectVisual>("Lamp", 120, 120, 900, 268);
        PlaneObjectVisual bell = Template<PlaneObjectVisual>("Bell", 100, 100, 900, 568);
        PlaneObjectVisual exit = Template<PlaneObjectVisual>("Exit", 100, 60, 1180, 68);
        foreach (PlaneObjectVisual po in new[] { door, lamp, bell, exit })
        {
            po.CollisionDetection = true;
            po.ClickThrough = false;
        }

        On(door, LeftClick(), Print("Door: clicked"), Make<ChangeAlphaLogicOrder>(o =>
        {
            o.AffectedObjectsCount = 1;
            o.AffectedObjectsArray[0] = door;
            o.ChangeDuration = 0.5f;
            o.AlphaCurve = AnimationCurve.Linear(0f, 1f, 1f, 0.5f);
        }), Print("Door: faded to half"), Make<EventCreatorSignalLogicOrder>(o => { o.ArchitercureComponent = lamp; o.SignalString = "ring"; }));
        On(lamp, Signal("ring"), Print("Lamp: got the ring signal"));
        On(lamp, LeftClick(), Print("Lamp: clicked"));
        On(bell, LeftClick(), Print("Bell: clicked"));
        On(exit, LeftClick(), Make<ApplicationExitLogicOrder>(o => { }));

        BaseGamePlane plane = Template<BaseGamePlane>("Plane", 1280, 768, 640, 384, door, lamp, bell, exit);
        BaseGameComponent room = Template<BaseGameComponent>("Room", 1280, 768, 640, 384, plane);
        InventoryGameComponent inventory = Template<InventoryGameComponent>("Inventory", 1280, 100, 640, 718);
        BaseGamePart part = Template<BaseGamePart>("Part", 1280, 768, 640, 384, room, inventory);
        BaseGame game = Template<BaseGame>("Game", 1280, 768, 640, 384, part);
        Managers(game);
    }
}
