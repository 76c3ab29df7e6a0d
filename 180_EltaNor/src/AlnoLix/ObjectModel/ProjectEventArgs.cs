/*
 * Event data that carries an added IProject by handing it to AddedEventArgs.
 */
namespace AlnoLix.ObjectModel
{
    public sealed class ProjectEventArgs : AddedEventArgs<IProject>
    {
        public ProjectEventArgs(IProject project)
            : base(project)
        {
        }
    }
}
