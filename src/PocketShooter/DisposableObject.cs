namespace PocketShooter
{
    /// <summary>
    /// Disposes once; subclasses release what they hold in DisposeManagedResources. A disposed
    /// object counts as canceled.
    /// </summary>
    public abstract class DisposableObject : ICancelable
    {
        public bool IsDisposed { get; private set; }

        public bool IsCanceled
        {
            get { return IsDisposed; }
        }

        public void Dispose()
        {
            if (IsDisposed)
                return;
            IsDisposed = true;
            DisposeManagedResources();
        }

        protected virtual void DisposeManagedResources()
        {
        }
    }
}
