namespace AlveDex
{
    /// <summary>
    /// Base class for the view models. It raises PropertyChanged by name, so the names passed in
    /// must match the property names exactly or bindings won't refresh. (The same class as the
    /// portal output's, 008; this part keeps its own copy and does not reference 008.)
    /// </summary>
    public class PropertyChangedClass : System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
