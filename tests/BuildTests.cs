using System.Linq;
using UnityEngine;
using Xunit;

public class BuildTests : World
{
    [Fact]
    public void DataMNGLoadsTheShippedWaveTable()
    {
        Player.loadScene(0);
        DataMNG data = DataMNG.getInstance();

        Assert.True(data.bInit);
        Assert.Equal(ProgramDataMNG.getInstance().nLastWave, data.listWave.Count);
        Assert.Null(data.getWave(data.listWave.Count));
        foreach (WaveData.Type type in System.Enum.GetValues(typeof(WaveData.Type)))
        {
            Assert.Contains(data.listWave, w => w.mType == type);
        }
        Assert.All(data.listWave.Where(w => w.mType == WaveData.Type.Boss), w => Assert.True(w.bBoss));
    }
}
