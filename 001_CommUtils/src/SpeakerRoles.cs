using System.Collections.Generic;
using System.IO.Ports;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;

namespace CommUtils
{
    public class SpeakRoles
    {
        /// <summary>
        ///  获取微软支持的角色列表
        /// </summary>
        public List<SpeakRole> Roles { get; set; } = new List<SpeakRole>();
        public SpeakRoles()
        {
            Roles.Add(new SpeakRole { RoleValue = @"Girl", RoleDisName = "女孩" });
            Roles.Add(new SpeakRole { RoleValue = @"Boy", RoleDisName = "男孩" });
            Roles.Add(new SpeakRole { RoleValue = @"YoungAdultFemale", RoleDisName = "成年女性" });
            Roles.Add(new SpeakRole { RoleValue = @"YoungAdultMale", RoleDisName = "成年男性" });
            Roles.Add(new SpeakRole { RoleValue = @"OlderAdultFemale", RoleDisName = "女性年长" });
            Roles.Add(new SpeakRole { RoleValue = @"OlderAdultMale", RoleDisName = "男性年长" });
            Roles.Add(new SpeakRole { RoleValue = @"SeniorFemale", RoleDisName = "老年女性" });
            Roles.Add(new SpeakRole { RoleValue = @"SeniorMale", RoleDisName = "老年男性" });
        }
    }


    public class SpeakRole
    {
        /// <summary>
        /// 角色值
        /// </summary>
        public string RoleValue { get; set; }
        /// <summary>
        /// 角色 显示名
        /// </summary>
        public string RoleDisName { get; set; }

    }
}
