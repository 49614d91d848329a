/*
 * Publishes data changes by name: UpdateProperty passes the ClassType value's enum name, such as
 * "HPData", and the payload to the MessageCenter singleton's Run.
 */
using UnityEngine;

public class BindingDataBase
{
    public enum ClassType
    {
        BagData,

        ResurrectionType,

        PlayeData,
        PassData,

        PetDataHandle,
        RoleDataHandle,
        PlayerProperty,
        Gift,
        HPData,
        GuideCheck,
        EndlessTaskUpdate,
        BossComeUp,
    }

    public BindingDataBase()
    {

    }

    public void UpdateProperty(ClassType vType, object vParam)
    {
        SingletonNoMono<MessageCenter>.Instance.Run(vType.ToString(), vParam);
    }
}
