using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ServiceTests
{
    public ServiceTests()
    {
        Host.Clear();
        PlayerPrefs.DeleteAll();
    }

    static Service MainCamera()
    {
        return new GameObject("Main Camera").AddComponent<Service>();
    }

    [Fact]
    public void A8_RecordNumbersSurviveANewService()
    {
        Service service = MainCamera();
        Assert.Equal(new int[10], GlobalValue.TheRecordNumber);
        SceneBuilder.Make("Canvas/MainMenuBackground/Shop/MainMenuShop(Clone)/Commodity1/Buy1");
        AndroidJavaObject.Answers["SDKPay"] = "true";
        service.CallPay1(0);
        Host.Clear();
        MainCamera();
        Assert.Equal(1, GlobalValue.TheRecordNumber[0]);
    }
}
