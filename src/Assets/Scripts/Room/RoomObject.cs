// Room object categories, in the order of PlayerManager.selectedObject
public enum RoomObject { wall, shelf, plant, fireplace, window, desk, candle, chair, workspace, curtain, lamp, bedroomShelf };
