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

    [Fact]
    public void MakeMonsterAppliesTheTypeRatesAndUsesTheBossPrefab()
    {
        Player.loadScene(0);
        run("scene 2");
        DataMNG data = DataMNG.getInstance();
        GameMNG game = GameMNG.getInstance();

        WaveData defence = data.listWave.First(w => w.mType == WaveData.Type.Defence);
        defence.setGame(game);
        Monster monster = defence.makeMonster();
        Assert.Equal((int)(data.listPlusRate[0] * defence.nDefence), monster.fDefence);
        Assert.Equal(defence.nHP * data.listMinusRate[0], monster.fHPMax, 6);
        Assert.Equal(WaveData.Type.Defence, monster.mType);

        WaveData speed = data.listWave.First(w => w.mType == WaveData.Type.Speed);
        speed.setGame(game);
        monster = speed.makeMonster();
        Assert.Equal(speed.fSpeed * data.listPlusRate[2], monster.fSpeed, 4);
        Assert.Equal(speed.nAttack * data.listMinusRate[2], monster.nAttack, 4);

        WaveData boss = data.listWave.First(w => w.bBoss);
        boss.setGame(game);
        monster = boss.makeMonster();
        Assert.True(monster.bBoss);
        Assert.Equal(5, monster.nType);
        Assert.Equal(ResourceMNG.getInstance().listPrefabMinion[5].name + "(Clone)", monster.name);
        Assert.Equal(boss.nHP, monster.fHPMax);
    }
}
