/// <summary>
/// Name and path pair for one spinner entry, settable through either constructor.
/// </summary>
public class SpinnerData {
    public SpinnerData() {}

    public SpinnerData(string name,string path) {
        this.name = name;
        this.path = path;
    }

    public string name{ get; set;}
    public string path{ get; set;}
}
