/// <summary>
/// Resolves inventory objects through the session's Accessor. FindManagedObject looks an object up
/// by name and logs one of its properties. GetInventoryPath climbs from a reference to build a
/// separator-joined path of names.
/// </summary>
public sealed class InventoryLocator {
    public InventoryLocator() {
    }

    public static Vim25Api.ManagedObjectReference FindManagedObject(string name) {
        ReportLog.LogMessage(StringTable.Get(-514703176) + name);
        Vim25Api.ManagedObjectReference found = Program.Session.Accessor.FindByName((Vim25Api.ManagedObjectReference)null, StringTable.Get(-514701531), name);
        if (found != null) {
            string value = Program.Session.Accessor.GetProperty(found, StringTable.Get(-514703153)).ToString();
            ReportLog.LogMessage(StringTable.Get(-514703144) + name + StringTable.Get(-514702184) + value);
        } else {
            // A name that finds nothing raises OperationException code 3, carrying the name.
            throw new OperationException(3, name);
        }
        return found;
    }

    public static string GetInventoryPath(Vim25Api.ManagedObjectReference reference) {
        // Climbs by the same link property used below until it reaches an object of one fixed
        // type, so such an object must lie above the starting reference.
        while (!reference.type.Equals(StringTable.Get(-514701442))) {
            reference = (Vim25Api.ManagedObjectReference)Program.Session.Accessor.GetProperty(reference, StringTable.Get(-514703121));
        }
        string path = string.Empty;
        // Prepends each object's name while that object still has a next link, so the topmost
        // object is left out. For a chain B, A, root, this gives A's name then B's, and leading
        // and trailing '/' are trimmed.
        while (Program.Session.Accessor.GetProperty(reference, StringTable.Get(-514703121)) != null) {
            path = StringTable.Get(-514701849) + Program.Session.Accessor.GetProperty(reference, StringTable.Get(-514703136)) + path;
            reference = (Vim25Api.ManagedObjectReference)Program.Session.Accessor.GetProperty(reference, StringTable.Get(-514703121));
        }
        return path.Trim('/');
    }
}
