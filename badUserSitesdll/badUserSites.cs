/*
 * Groups records under one name in a fixed-size array, filled in order, with numData counting the
 * used slots.
 */
namespace badUserSitesdll;

using recorddll;
public class badUserSites
{
    private string name;
    private @record[] data;
    private int numData;


    public badUserSites(string name, @record item, int size)
    {
        this.name = name;
        this.numData = 0;
        data = new @record[size];
        data[numData] = item;
        numData++;
    }

    public string getName()
    {
        return name;
    }

    public void addRecord(@record item)
    {
        // Appends at numData; once size records are stored, the next call throws
        // IndexOutOfRangeException.
        data[numData] = item;
        numData++;
    }

    public int getNumData()
    {
        return numData;
    }
    public @record getRecord(int ix)
    {   
        return data[ix];
    }

    public @record[] getData()
    {
        // Returns the array itself, including unfilled slots past getNumData().
        return data;
    }

}
