namespace AlnoLix.ObjectModel
{
    // The application's callback that SubSystems.SetSubSystemCallback hands to a subsystem's
    // non-public SetCallback; each subsystem defines its own callback interface on this one.
    public interface ISubSystemCallback
    {
    }
}
