using System.Globalization;
using UnityEngine;
using Xunit;

public class BuildTests : World
{
    [Fact]
    public void DataMNGLoadsTheShippedWaveTable()
    {
        // The table ends with a newline, and a device with decimal commas still reads 0.8 as 0.8.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Player.loadScene(0);
        DataMNG dataWave = DataMNG.getInstance();

        Assert.True(dataWave.bInit);
        Assert.Equal(data.nLastWave, dataWave.listWave.Count);
        Assert.Null(dataWave.getWave(dataWave.listWave.Count));
        Assert.Equal(0.8f, dataWave.listWave[100].fTerm);
    }
}
