using UnityEngine;

public class TestBed : FContainer
{
    public static bool IS_ENABLED = false;

    public TestBed()
    {
        ListenForUpdate(HandleUpdate);

        DoTest();
    }



    private void HandleUpdate()
    {
        if (Input.GetMouseButtonDown(0))
        {
            DoTest();
        }
    }

    private void DoTest()
    {
    }
}
