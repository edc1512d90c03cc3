-- Tables that the pages read and write (ConnCMS and ConnSCIC).
create table Contents (ContentID int, InfoType nvarchar(50), Info_TypeCode nvarchar(200), info_biaoti nvarchar(200), info_from nvarchar(100), info_neirong ntext, info_status int, info_level nvarchar(50), info_fabushijian datetime, info_jiezhishijian datetime);
create table d_infotype (infotypeid int, infotype nvarchar(50), typename nvarchar(100), parentname nvarchar(100));
create table SiteLeftMenu (NodeId int, ParentId int, NodeName nvarchar(100), TypeCode nvarchar(50), Address nvarchar(200), Target nvarchar(50));
create table UserInfo (LoginID int, LoginName nvarchar(50), Password nvarchar(50), UserVerify nvarchar(50), UserType nvarchar(50), UserEndTime datetime);
create table MSS_UploadFiles (FileName nvarchar(200), NewFileName nvarchar(200), DeptCode nvarchar(50));
create table info_roleRights (InfoType nvarchar(50));
create table DBLog (IP nvarchar(50), LogType nvarchar(50), Title nvarchar(100), Content ntext, LogTime datetime default CURRENT_TIMESTAMP);
create table qyjbqkb (Enterprise_ID int, enterp_nam nvarchar(200));
create table cxxmjbqkb (itm_number nvarchar(50), gcmc nvarchar(200));
create table pjpyqkb (prize_id int, cred_nam nvarchar(200), cred_dat datetime, itm_number nvarchar(50), sfgs_bz int);
create table prize_enterp (prize_id int, Enterprise_ID int);
create table xzcfqkb (penalty_id int, cfzl nvarchar(200), cfrq datetime, itm_number nvarchar(50), sfgs_bz int);
create table penalty_enterp (penalty_id int, Enterprise_ID int);
create table zlsgqkb (accident_id int, sgbt nvarchar(200), sgfsrq datetime, itm_number nvarchar(50), sfgs_bz int);
create table aqsgqkb (accident_id int, sgbt nvarchar(200), sgfsrq datetime, itm_number nvarchar(50), sfgs_bz int);
