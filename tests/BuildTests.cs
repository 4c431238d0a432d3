using UnityEngine;
using Xunit;

public class BuildTests : World
{
    [Fact]
    public void DataMNGLoadsTheShippedWaveTable()
    {
        Player.loadScene(0);
        DataMNG dataWave = DataMNG.getInstance();

        Assert.True(dataWave.bInit);
        Assert.Equal(data.nLastWave, dataWave.listWave.Count);
        Assert.Null(dataWave.getWave(dataWave.listWave.Count));
    }
}
