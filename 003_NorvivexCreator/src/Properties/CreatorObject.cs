// The older code names the linkable object of the design CreatorObject; it is the one that the
// newer code names General.ICreatorObject.
global using CreatorObject = Norvivex.Creator.General.ICreatorObject;
