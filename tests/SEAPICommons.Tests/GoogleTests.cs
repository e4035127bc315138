using System;
using System.Collections.Generic;
using SEAPICommons.common;
using Xunit;

namespace SEAPICommons.Tests
{
    // CLService for a Google AdWords account (Se 2) of the AdWords stand-in, under a client customer id of this run.
    public class GoogleTests
    {
        [Fact]
        public void GetPlanIdByName_OnANewService_FindsThePlan()
        {
            SEAuthHeader header = new SEAuthHeader { ClientID = "777-" + DateTime.Now.Ticks % 10000000, DeveloperToken = "dev-token", Token = "token", Se = 2 };
            OperResult added = new CLService(header).AddPlan(new[] { new SEPlan { PlanName = "春季花展", Budget = 50 } });
            long addedId = ((List<SEPlan>)added.Obj)[0].PlanId;
            long id = new CLService(header).GetPlanIdByName("春季花展");
            Console.WriteLine("google plan: added={0}/{1} lookup={2}", added.Code, addedId, id);
            Assert.True(addedId > 0);
            Assert.Equal(addedId, id);
        }
    }
}
