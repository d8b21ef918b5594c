using System.Reflection;

// 어셈블리의 일반 정보는 다음의 특성 집합을 통해 제어됩니다.
// 어셈블리와 관련된 정보를 수정하려면 
// 이 특성 값을 변경하십시오.
[assembly: AssemblyTitle("PresentationAdapterControl")]
[assembly: AssemblyDescription("Presentation Adapter Control")]
[assembly: AssemblyCompany("Priteria Inc.")]
[assembly: AssemblyProduct("PresentationAdapterControl")]
[assembly: AssemblyCopyright("Copyright ?Priteria 2011 - version: 1.0.3.0")]

// 버전 정보는 다음 네 가지 값으로 구성됩니다.
//      주 버전
//      부 버전 
//      빌드 번호
//      수정 버전

[assembly: AssemblyVersion("1.0.3.0")]
